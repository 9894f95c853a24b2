using System.ComponentModel.Composition;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Services;

namespace MultiBoardAssembly.DocumentPanel.ViewModels
{
    /// <summary>
    /// View model over one repository data object: Reload reads it, Set changes one property by
    /// name and either writes it through at once or keeps it until Apply.
    /// </summary>
    public abstract class MultiboardAssemblyRepositoryViewModel<TDataObject, TRepository> : MultiboardViewModelBase, IEditableViewModel
        where TRepository : IMultiboardAssemblyRepository<TDataObject>
    {
        [Import]
        public IPropertyAccessorService PropertyAccessorService { get; set; }

        protected TRepository Repository { get; }

        protected bool AutoCommitToRepository { get; }

        protected TDataObject DataObject { get; private set; }

        public bool IsModified { get; private set; }

        protected MultiboardAssemblyRepositoryViewModel(TRepository repository, bool autoCommitToRepository)
        {
            Repository = repository;
            AutoCommitToRepository = autoCommitToRepository;
        }

        public override void Reload()
        {
            DataObject = Repository.Read();
            IsModified = false;
        }

        public void Apply()
        {
            if (!IsModified)
                return;
            Repository.Write(DataObject);
            IsModified = false;
        }

        protected void Set<TValue>(TValue value, string propertyName)
        {
            PropertyAccessorService.GetPropertySetter<TDataObject, TValue>(propertyName)(DataObject, value);
            if (AutoCommitToRepository)
                Repository.Write(DataObject);
            else
                IsModified = true;
            OnPropertyChanged(propertyName);
        }
    }
}
