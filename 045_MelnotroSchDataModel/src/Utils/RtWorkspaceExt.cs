/*
 * Extension helpers that find the document and project that own a schematic container, read the
 * owning document's unit system, and split harness entry names into an id and an instance name.
 * GetOwnerProjectFullPath starts from the owning document's path. For an integrated library it
 * first asks the compilator service. Otherwise, or if that lookup is empty, it falls back to the
 * workspace's document-to-project mapping. ExtractHarnessIdAndInstanceName strips the braces with
 * CleanHarnessItemId and joins the name parts with ChainHarnessStrings.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Interfaces.Compilation;
using RT_Workspace;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.Utils
{
    public static class RtWorkspaceExt
    {
        public const TSystemParameterKind FirstSystemParameter = TSystemParameterKind.eSP_DocumentName;

        /// <summary>
        /// Returns null when the container, its owning document or the document name is missing,
        /// and when neither lookup yields a project.
        /// </summary>
        public static string GetOwnerProjectFullPath(this SCHInterfaces.IBasicContainer container)
        {
            ISchDocument document = container?.GetOwnerDocumentExt();
            string ownerDocFullPath = document?.GetState_DocumentName();

            if (string.IsNullOrEmpty(ownerDocFullPath))
            {
                return null;
            }

            // An empty result from the compilator is not final: control falls through to the
            // workspace lookup below.
            if (document.GetState_ObjectId() == TObjectId.eIntegratedLibrary)
            {
                string projectPath = IoCProvider.Resolve<ISchDynamicCompilatorExt>().GetOwnerProjectPath(ownerDocFullPath);
                if (!string.IsNullOrEmpty(projectPath))
                {
                    return projectPath;
                }
            }

            // The wrapper in the using declaration is disposed when the method returns, so the
            // project path is read while it is still alive.
            IWorkspace workspace = DXP.GlobalVars.DXPWorkSpace as IWorkspace;
            using ComWrapperExt<IDocument> documentWrapper = new ComWrapperExt<IDocument>(workspace?.DM_GetDocumentFromPath(ownerDocFullPath), workspace, true);
            IProject proj = documentWrapper.Value?.DM_Project();
            // A project whose kind is eNoWorkspaceObject counts as no project.
            if (proj != null && proj.DM_ObjectKind() != TWorkspaceObjectId.eNoWorkspaceObject)
            {
                return proj.DM_ProjectFullPath();
            }

            return null;
        }

        /// <summary>
        /// The unit system of the document that owns the object; objects outside a document use
        /// the imperial system.
        /// </summary>
        public static Rt_Schematic.TUnitSystem GetOwnerDocumentUnit(this SCHInterfaces.IBasicContainer container)
        {
            return container?.GetOwnerDocumentExt()?.GetState_UnitSystem() ?? Rt_Schematic.TUnitSystem.eImperial;
        }

        public static string GetOwnerDocumentFullPath(this SCHInterfaces.IBasicContainer container)
        {
            // A null container gives null, the same result as an object that has no owning
            // document.
            if (container == null)
            {
                return null;
            }

            return container.GetOwnerDocumentExt()?.GetState_DocumentName();
        }

        /// <summary>
        /// A HashSet gives constant-time membership tests over these parameter kinds.
        /// </summary>
        public static readonly HashSet<TSystemParameterKind> DocumentSystemParameters = new HashSet<TSystemParameterKind>
        {
            TSystemParameterKind.eSP_DocumentFullPathAndName,
            TSystemParameterKind.eSP_DocumentName,
            TSystemParameterKind.eSP_PROJECTNAME,
            TSystemParameterKind.eSP_PROJECTREVISION,
            TSystemParameterKind.eSP_CURRENTTIME,
            TSystemParameterKind.eSP_CURRENTDATE,
            TSystemParameterKind.eSP_ENGINEERNAME,
            TSystemParameterKind.eSP_ORGANIZATIONNAME,
            TSystemParameterKind.eSP_ADDRESS1,
            TSystemParameterKind.eSP_ADDRESS2,
            TSystemParameterKind.eSP_ADDRESS3,
            TSystemParameterKind.eSP_ADDRESS4,
            TSystemParameterKind.eSP_TITLE,
            TSystemParameterKind.eSP_SIZE,
            TSystemParameterKind.eSP_SHEETNUMBER,
            TSystemParameterKind.eSP_SHEETTOTAL,
            TSystemParameterKind.eSP_SHEETSCOPEALLORIGIN,
            TSystemParameterKind.eSP_SHEETSCOPEOWNORIGIN,
            TSystemParameterKind.eSP_SHEETSCOPEALLNUMBER,
            TSystemParameterKind.eSP_SHEETSCOPEOWNNUMBER,
            TSystemParameterKind.eSP_SCHEMATICREFERENCE,
            TSystemParameterKind.eSP_IMAGEVALIDFLAG,
            TSystemParameterKind.eSP_IMAGEREFERENCE,
            TSystemParameterKind.eSP_IMAGEPATH,
            TSystemParameterKind.eSP_ISSHIPSHEET,
            TSystemParameterKind.eSP_ISSHIPPEDSHEET,
            TSystemParameterKind.eSP_CURRENTIPC2581_REVISION,
            TSystemParameterKind.eSP_FINALIPC2581_REVISION
        };

        /// <summary>
        /// True when the string is non-empty, contains a '{' anywhere and ends with '}'; for
        /// example "A{x}" passes, while "A{x" and "x}" fail.
        /// </summary>
        public static bool IsHarnessIdString(this string s)
        {
            return !string.IsNullOrEmpty(s) && s.IndexOf('{') != -1 && s[s.Length - 1] == '}';
        }

        /// <summary>
        /// Joins with a dot only when both parts are non-empty: ("H1","S") gives "H1.S", ("","S")
        /// gives "S", and two empty strings give an empty string. Both arguments must be non-null,
        /// because Length is read directly.
        /// </summary>
        public static string ChainHarnessStrings(string s1, string s2)
        {
            if (s1.Length != 0 && s2.Length != 0)
                return s1 + '.' + s2;
            if (s1.Length != 0)
                return s1;
            if (s2.Length != 0)
                return s2;
            return string.Empty;
        }

        public static void ExtractHarnessIdAndInstanceName(this string entryName, out string harnessId, out string harnessInstanceName)
        {
            //A harness entryName can have these forms: prefix{GUID}, prefix{prefix:GUID}, {GUID}, {prefix:GUID}
            //The prefix forms the harness instance name and the rest the harness id
            harnessId = entryName;
            harnessInstanceName = string.Empty;

            // Worked example: "A.{B:123}" has its brace at index 2, so rightPart is "B:123",
            // leftPart is "B", harnessId is "123", and prefixPart "A." becomes "A", giving the
            // instance name "A.B". Without any brace, the id stays the whole name and the instance
            // name stays empty.
            int openingCurlyBraceIndex = entryName.IndexOf('{');
            if (openingCurlyBraceIndex == -1) return;

            //remove surrounding curly braces and get the right-side part
            string rightPart = CleanHarnessItemId(entryName.Substring(openingCurlyBraceIndex));

            //split string {prefix:GUID} into two strings and assign them to the proper variables
            harnessId = rightPart;
            // Only the first colon splits the string, so any later colons remain part of the id.
            int leftColonIndex = rightPart.IndexOf(':');
            string leftPart = string.Empty;
            if (leftColonIndex != -1)
            {
                leftPart = rightPart.Substring(0, leftColonIndex);
                harnessId = rightPart.Substring(leftColonIndex + 1);
            }

            //get the left-side part
            string prefixPart = entryName.Substring(0, openingCurlyBraceIndex);
            // A single trailing dot is dropped so that ChainHarnessStrings does not produce a
            // doubled separator.
            if (prefixPart.Length != 0 && prefixPart[prefixPart.Length - 1] == '.')
            {
                prefixPart = prefixPart.Substring(0, prefixPart.Length - 1);
            }

            harnessInstanceName = ChainHarnessStrings(prefixPart, leftPart);
        }

        private static string CleanHarnessItemId(string s)
        {
            // Strips at most one leading '{' and one trailing '}'. The string must be non-empty
            // because s[0] is read; the caller always passes text starting at a brace.
            int start = s[0] == '{' ? 1 : 0;
            int end = s[s.Length - 1] == '}' ? s.Length - 1 : s.Length;
            return s.Substring(start, end - start);
        }
    }
}
