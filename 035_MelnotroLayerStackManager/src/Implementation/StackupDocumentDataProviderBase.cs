/*
 * Shares the document-provider logic used by the concrete providers: it caches document data,
 * loads it lazily through GetDocumentDataImpl, and writes it through SaveDocumentDataImpl after a
 * read-only check. Setting DocumentDataChangedExternally makes the next DocumentData read reload
 * from the subclass. File-name and display-name changes raise events only when the value actually
 * changes, so each event marks a real change.
 */
using System;

using Melnotro.Data.Dimensional;

using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Extensions;

using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.FileDialogs;

using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public abstract class StackupDocumentDataProviderBase : IStackupDocumentDataProvider
    {
        private string documentFileName;
        private string documentName;

        /// <summary>
        /// Cached data; it stays null until the first read, or until Save or a subclass assigns it.
        /// </summary>
        private IStackupDocumentData documentData;
        private bool documentDataChangedExternally;

        protected abstract IStackupDocumentData GetDocumentDataImpl();
        protected abstract void SaveDocumentDataImpl(IStackupDocumentData documentData);

        /// <summary>
        /// A new document starts with the default document file name so that DocumentName has a
        /// value before anything is saved; subclasses may overwrite both afterwards.
        /// </summary>
        public StackupDocumentDataProviderBase(IStackupDocumentDataSerializer serializer, IInteractiveProcessFactory interactiveProcessFactory, bool isReadOnly, bool createNewDocument)
        {
            Serializer = serializer;
            InteractiveProcessFactory = interactiveProcessFactory;
            IsReadOnly = isReadOnly;
            CreateNewDocument = createNewDocument;
            if(CreateNewDocument)
            {
                DocumentFileName = StackupDocumentFormats.DefaultDocumentFileName;
                DocumentName = System.IO.Path.GetFileName(DocumentFileName);
            }
        }

        protected IStackupDocumentDataSerializer Serializer
        {
            get;
        }

        public IInteractiveProcessFactory InteractiveProcessFactory
        {
            get;
            set;
        }

        public bool IsDataOutdated
        {
            get;
            set;
        }

        public bool IsReadOnly
        {
            get;
        }

        public bool CreateNewDocument
        {
            get;
            protected set;
        }

        /// <summary>
        /// It has no setter and is never assigned, so it reads false unless a subclass overrides
        /// it.
        /// </summary>
        public virtual bool IsPcbLibrary
        {
            get;
        }

        public string DocumentFileName
        {
            get { return documentFileName; }
            protected set
            {
                if(documentFileName == value)
                {
                    return;
                }

                documentFileName = value;
                OnDocumentFileNameChangedEvent();
            }
        }

        public string DocumentName
        {
            get { return documentName; }
            protected set
            {
                if(documentName == value)
                {
                    return;
                }

                documentName = value;
                OnDocumentNameChangedEvent();
            }
        }

        public virtual string UnitSystemDesignator
        {
            get;
            protected set;
        }

        public IStackupDocumentData DocumentData
        {
            get
            {
                // Reloads when nothing is cached for an existing document or when an outside
                // change was flagged. A new document with no data returns null without calling
                // GetDocumentDataImpl.
                if((documentData == null && !CreateNewDocument) || DocumentDataChangedExternally)
                {
                    documentData = GetDocumentDataImpl();
                    // Clearing the flag after the reload means one external change causes one
                    // reload, and the flag going false raises no event.
                    DocumentDataChangedExternally = false;
                }

                return documentData;
            }
            // Assignment only updates the cache: it raises no event and leaves the external-change
            // flag as it is.
            protected set
            {
                documentData = value;
            }
        }

        public bool DocumentDataChangedExternally
        {
            get
            {
                return documentDataChangedExternally;
            }
            set
            {
                if(documentDataChangedExternally == value)
                {
                    return;
                }

                documentDataChangedExternally = value;
                // The event fires only on the change to true, so clearing the flag after a reload
                // or save stays silent.
                if(documentDataChangedExternally)
                {
                    OnDocumentDataChangedExternallyEvent();
                }
            }
        }

        public virtual void Save(IStackupDocumentData documentData)
        {
            ThrowOnSaveReadOnly();

            // The write happens before the cache and flags are updated. If SaveDocumentDataImpl
            // throws, the provider still holds its previous data and new-document state.
            SaveDocumentDataImpl(documentData);

            DocumentData = documentData;
            CreateNewDocument = false;
            DocumentDataChangedExternally = false;
        }

        /// <summary>
        /// Does nothing here; the file provider overrides it.
        /// </summary>
        public virtual void SetPrecisions(IStackupDocument document)
        {
        }

        public event EventHandler DocumentFileNameChangedEvent;

        protected virtual void OnDocumentFileNameChangedEvent()
        {
            DocumentFileNameChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DocumentNameChangedEvent;

        protected virtual void OnDocumentNameChangedEvent()
        {
            DocumentNameChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DocumentDataChangedExternallyEvent;


        public virtual bool IsStackAssigned(Guid value)
        {
            return false;
        }

        protected virtual void OnDocumentDataChangedExternallyEvent()
        {
            DocumentDataChangedExternallyEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Throws a plain Exception when IsReadOnly is set. Save here, and the file provider's
        /// SaveAs and SaveCopy, call it before writing anything.
        /// </summary>
        protected void ThrowOnSaveReadOnly()
        {
            if (IsReadOnly)
            {
                throw new Exception($"Stackup socument is read-only");
            }
        }
    }
}
