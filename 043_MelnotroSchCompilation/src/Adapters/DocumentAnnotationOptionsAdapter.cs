/*
 * Keeps the annotation settings of a document in six private auto-properties and exposes them
 * through the paired Get and Set methods of RT_Workspace.IDocumentAnnotationOptions. The
 * constructor gives each setting a starting value. Each Get returns the stored value, and each Set
 * overwrites it as given.
 */
namespace Melnotro.Sch.Compilation.Adapters
{
    /// <summary>
    /// Holds no reference to any document, so an instance is a standalone bag of values that a
    /// caller fills and hands on.
    /// </summary>
    public class DocumentAnnotationOptionsAdapter : RT_Workspace.IDocumentAnnotationOptions
    {
        #region Properties

        /// <summary>
        /// Annotation Order
        /// </summary>
        private int AnnotationOrder
        {
            set;
            get;
        }

        /// <summary>
        /// Annotation Suffix
        /// </summary>
        private string AnnotationSuffix
        {
            set;
            get;
        }

        /// <summary>
        /// Annotation Start Value
        /// </summary>
        private int AnnotationStartValue
        {
            set;
            get;
        }

        /// <summary>
        /// Annotation Index Control enabled
        /// </summary>
        private bool AnnotationIndexControlEnabled
        {
            set;
            get;
        }

        /// <summary>
        /// Annotation Scope
        /// </summary>
        private RT_Workspace.TDocAnnotationScope AnnotationScope
        {
            set;
            get;
        }

        /// <summary>
        /// Annotation Enabled
        /// </summary>
        private bool AnnotationEnabled
        {
            set;
            get;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Starting values are: annotation enabled, scope eScopeAll, index control off, start value
        /// 1, empty suffix and order -1.
        /// </summary>
        public DocumentAnnotationOptionsAdapter()
        {
            AnnotationEnabled = true;
            AnnotationScope = RT_Workspace.TDocAnnotationScope.eScopeAll;
            AnnotationIndexControlEnabled = false;
            AnnotationStartValue = 1;
            AnnotationSuffix = string.Empty;
            AnnotationOrder = -1;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each getter reads its private property with no computation, so it returns exactly what
        /// the constructor or the last matching setter stored.
        /// </summary>
        public int GetAnnotationStartValue() { return AnnotationStartValue; }
        public string GetAnnotationSuffix() { return AnnotationSuffix; }
        public bool GetAnnotationEnabled() { return AnnotationEnabled; }
        public RT_Workspace.TDocAnnotationScope GetAnnotationScope() { return AnnotationScope; }
        public bool GetAnnotationIndexControlEnabled() { return AnnotationIndexControlEnabled; }
        public int GetAnnotationOrder() { return AnnotationOrder; }

        /// <summary>
        /// No setter checks its argument: a negative start value or a null suffix is stored
        /// unchanged and later returned by the matching getter.
        /// </summary>
        public void SetAnnotationStartValue(int argValue) { AnnotationStartValue = argValue; }
        public void SetAnnotationSuffix(string argValue) { AnnotationSuffix = argValue; }
        public void SetAnnotationEnabled(bool argValue) { AnnotationEnabled = argValue; }
        public void SetAnnotationScope(RT_Workspace.TDocAnnotationScope argValue) { AnnotationScope = argValue; }
        public void SetAnnotationIndexControlEnabled(bool argValue) { AnnotationIndexControlEnabled = argValue; }
        public void SetAnnotationOrder(int argValue) { AnnotationOrder = argValue; }

        #endregion
    }
}
