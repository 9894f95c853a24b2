/*
 * Serves notes and project data to the notes UI through two interfaces, storing notes as project
 * parameters whose names contain a section string. Initialization caches the project and casts it
 * to IDXPProject; a project of another type throws InvalidCastException. Both writers remove every
 * matching parameter, then write section plus index as the new names. The newer interface joins
 * each string[] note with '#' and splits it on read. The older one stores plain strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ProjectPropertiesSpace;
using WpfNotes;

namespace NotesCADSpace
{
    using EDP = RT_Workspace;
    /// <summary>
    /// Both interfaces are implemented explicitly, so these methods are reachable only through an
    /// interface reference.
    /// </summary>
    class NoteHandler : WpfNotes.INotesCAD, INotesCAD
    {
        public NoteHandler(MelnotroBomSpace.ActiveProject aproject)
        {
            active_project = aproject;
            Initialization();
        }
        #region WpfNotescadinterface
        string[] INotesCAD.GetVariantNames()
        {
            // One description per project variant, in variant index order.
            string[] variants = new string[iproject.DM_ProjectVariantCount()];
            for (int i = 0; i < iproject.DM_ProjectVariantCount(); i++)
            {
                variants[i] = EDP.IProjectHelper.DM_ProjectVariants(iproject, i).DM_Description();
            }
            return variants;
        }
        ProjectProperties INotesCAD.projectProperties()
        {
            return active_project.Properties;
        }
        List<string[]> INotesCAD.ReadNotes(string razdel)
        {
            List<string[]> notes = new List<string[]>();
            for (int i = 0; i < iproject.DM_ParameterCount(); i++)
            {
                string[] words = null;
                // Matching is by substring: section "Sec" also matches a parameter named
                // "PreSec3". Notes come back in parameter index order.
                if (EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Name().IndexOf(razdel) != -1)
                {
                    // Trailing or doubled '#' give empty fields: "a#b#" reads as {"a","b",""}.
                    words = EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Value().Split('#');
                    notes.Add(words);
                }
            }
            return notes;
        }
        void INotesCAD.WriteNotes(List<string[]> elements, string razdel)
        {
            // Removing from the top down keeps indices not yet visited from shifting.
            for (int i = iproject.DM_ParameterCount() - 1; i >= 0; i--)
            {
                if (EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Name().IndexOf(razdel) != -1)
                {
                    idxpproject.DM_RemoveParameter(i);
                }
            }
            int k = 0;
            for (int i = 0; i < elements.Count; i++)
            {
                // {"a","b"} in section "Sec" is stored as "a#b" under "Sec0". An element that
                // contains '#' reads back as extra fields.
                string note = string.Join("#", elements[i]);
                idxpproject.DM_SetParameter((razdel + (k++)), note);
            }
        }
        #endregion

        private void Initialization()
        {
            // Runs from the constructor. Both fields must be set before any interface method is
            // called.
            iproject = active_project.Project;
            idxpproject = (RT_ClientServerInterface.IDXPProject)iproject;
        }

        #region OldWpfNotesCad
        List<string> WpfNotes.INotesCAD.ReadNotes(string RazdelSp)
        {
            List<string> notes = new List<string>();
            for (int i = 0; i < iproject.DM_ParameterCount(); i++)
            {
                if (EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Name().IndexOf(RazdelSp) != -1)
                {
                    // Values are returned whole, without splitting on '#'.
                    notes.Add(EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Value());
                }
            }
            return notes;
        }
        void WpfNotes.INotesCAD.WriteNotes(List<string> notes, string RazdelSp)
        {
            for (int i = iproject.DM_ParameterCount() - 1; i >= 0; i--)
            {
                if (EDP.IDMObjectHelper.DM_Parameters(iproject, i).DM_Name().IndexOf(RazdelSp) != -1)
                {
                    idxpproject.DM_RemoveParameter(i);
                }
            }

            for (int i = 0; i < notes.Count; i++)
            {
                // The integer is appended as text: "Sec" with i = 2 gives "Sec2".
                idxpproject.DM_SetParameter(RazdelSp + i, notes[i]);
            }
        }
        string[] WpfNotes.INotesCAD.Configurations()
        {
            // Same result as GetVariantNames, exposed to the older interface.
            string[] variants = new string[iproject.DM_ProjectVariantCount()];
            for (int i = 0; i < iproject.DM_ProjectVariantCount(); i++)
            {
                variants[i] = EDP.IProjectHelper.DM_ProjectVariants(iproject, i).DM_Description();
            }
            return variants;
        }
        ProjectProperties WpfNotes.INotesCAD.projectProperties()
        {
            return active_project.Properties;
        }
        #endregion

        /// <summary>
        /// Supplies both the project that stores the notes and the Properties returned by both
        /// interfaces.
        /// </summary>
        private MelnotroBomSpace.ActiveProject active_project;
        private EDP.IProject iproject;
        private RT_ClientServerInterface.IDXPProject idxpproject;
    }
}
