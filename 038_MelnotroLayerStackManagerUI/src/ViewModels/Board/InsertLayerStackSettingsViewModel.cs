/*
 * Holds the choices a user makes before a layer stack is inserted: the insert direction, whether
 * the stack starts blank or from a selected template, how many layers are shared, and whether
 * coverlays and adhesives are added. Every property is a plain backing field whose setter goes
 * through SetAndNotify. Nothing here validates values or links one property to another. The
 * constructor fixes the direction and starts SharedLayers at 1.
 */
using System;
using Melnotro.Data.Dimensional.Wpf.Abstracts;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels.Board
{
    public class InsertLayerStackSettingsViewModel : ObservableObject
    {
        private LayerStackInsertDirection direction;

        private bool isBlank;

        private Guid selectedTemplateId;

        private int sharedLayers;

        private bool addCoverlays;

        private bool addAdhesives;

        public InsertLayerStackSettingsViewModel(LayerStackInsertDirection direction)
        {
            Direction = direction;
            // Assigned through the property rather than the field, so this starting value of 1
            // passes through SetAndNotify like any later edit.
            SharedLayers = 1;
        }

        public LayerStackInsertDirection Direction
        {
            get
            {
                return direction;
            }

            set
            {
                SetAndNotify(ref direction, value);
            }
        }

        /// <summary>
        /// IsBlank and SelectedTemplateId are independent here; changing one never clears or checks
        /// the other.
        /// </summary>
        public bool IsBlank
        {
            get
            {
                return isBlank;
            }

            set
            {
                SetAndNotify(ref isBlank, value);
            }
        }

        public Guid SelectedTemplateId
        {
            get
            {
                return selectedTemplateId;
            }

            set
            {
                SetAndNotify(ref selectedTemplateId, value);
            }
        }

        /// <summary>
        /// No range check is made, so zero or negative counts are stored as given.
        /// </summary>
        public int SharedLayers
        {
            get
            {
                return sharedLayers;
            }

            set
            {
                SetAndNotify(ref sharedLayers, value);
            }
        }

        public bool AddCoverlays
        {
            get
            {
                return addCoverlays;
            }

            set
            {
                SetAndNotify(ref addCoverlays, value);
            }
        }

        public bool AddAdhesives
        {
            get
            {
                return addAdhesives;
            }

            set
            {
                SetAndNotify(ref addAdhesives, value);
            }
        }
    }
}
