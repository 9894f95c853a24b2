using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using Rt_EDMS;

namespace LibraryMigrator.Engine.Services
{
    /// <summary>
    /// 마이그레이션 디렉토리 서비스
    /// </summary>
    public class MigrationDirectoryService : IMigrationDirectoryService
    {
        private readonly IServerDataProvider serverDataProvider;

        /// <summary>
        /// 마이그레이션 디렉토리 서비스
        /// </summary>
        /// <param name="serverDataProvider">서버 정보 제공자</param>
        public MigrationDirectoryService(IServerDataProvider serverDataProvider)
        {
            this.serverDataProvider = serverDataProvider;
        }

        /// <summary>
        /// 볼트
        /// </summary>
        public IEDMS_Vault Vault => this.serverDataProvider.Vault;

        /// <summary>
        /// 서버 로그인 여부 확인
        /// </summary>
        /// <returns>true - 로그인됨</returns>
        public bool CheckLoginToServer()
        {
            return this.serverDataProvider.CheckLoginToServer();
        }

        /// <summary>
        /// 서버 로그인 여부 확인
        /// </summary>
        /// <param name="errorMessage">에러 메시지</param>
        /// <returns>true - 로그인됨</returns>
        public bool CheckLoginToServer(out string errorMessage)
        {
            return this.serverDataProvider.CheckLoginToServer(out errorMessage);
        }

        /// <summary>
        /// 사용자 허가(User allowance)
        /// </summary>
        /// <returns>사용자 허가</returns>
        public FeatureAllowance GetFeatureAllowance()
        {
            return this.serverDataProvider.GetFeatureAllowance();
        }

        /// <summary>
        /// 사용 가능한 컴포넌트 유형 목록 얻기
        /// </summary>
        /// <param name="configurationList">라이브러리 구성 설정 목록</param>
        /// <returns>컴포넌트 유형 목록</returns>
        public List<ComponentTypeTreeItem> GetAvailableComponentTypeList(ILibraryConfiguration[] configurationList)
        {
            if (configurationList != null && configurationList.Length != 0)
            {
                // Each configuration is cast to ILibrary, so every element must also implement
                // ILibrary or the cast throws InvalidCastException when the array is enumerated.
                var libraryList = configurationList.Cast<ILibrary>().ToArray();
                return GetAvailableComponentTypeList(libraryList);
            }

            // A null or empty configuration list yields an empty list, not even the "None" entry
            // that the private overload always adds first.
            return new List<ComponentTypeTreeItem>(0);
        }

        /// <summary>
        /// 사용 가능한 컴포넌트 템플릿 목록 얻기
        /// </summary>
        /// <returns>컴포넌트 템플릿 목록</returns>
        public List<ValueSettingsComponentTemplate> GetAvailableComponentTemplateList()
        {
            List<ValueSettingsComponentTemplate> resultList = new List<ValueSettingsComponentTemplate>();

            // 기본 템플릿 항목 [<None>] 추가
            resultList.Add(new ValueSettingsComponentTemplate(ComponentTemplateAction.None, string.Empty, string.Empty, string.Empty, string.Empty));

            // 기본 템플릿 항목 [<Automatically generate>] 추가
            resultList.Add(new ValueSettingsComponentTemplate(ComponentTemplateAction.AutoGenerateTemplate, string.Empty, string.Empty, string.Empty, string.Empty));

            // 라이브러리 컴포넌트 템플릿을 이름 순으로 정렬 후 추가
            List<ValueSettingsComponentTemplate> tempList = new List<ValueSettingsComponentTemplate>();
            foreach (ComponentTemplateInfo template in this.serverDataProvider.GetComponentTemplateInfoList())
            {
                ValueSettingsComponentTemplate valueSettings = new ValueSettingsComponentTemplate(ComponentTemplateAction.LibraryComponentTemplate, string.Empty, template.Name, template.ItemGuid, template.RevisionGuid);
                tempList.Add(valueSettings);
            }

            // Only the server templates are sorted by name; sorting resultList instead would move
            // the two fixed entries out of their leading positions.
            tempList = tempList.OrderBy(i => i.Name).ToList();
            resultList.AddRange(tempList);

            return resultList;
        }

        /// <summary>
        /// 컴포넌트 템플릿 가져오기
        /// </summary>
        /// <param name="revisionGuid">리비전 Guid</param>
        /// <param name="isAdded">true - 조회된 정보를 캐시에 추가</param>
        /// <returns>컴포넌트 템플릿</returns>
        public ValueSettingsComponentTemplate GetComponentTemplate(string revisionGuid, out bool isAdded)

        {
            // A null template from the provider gives a null result, while isAdded keeps whatever
            // value the provider wrote.
            ComponentTemplateInfo value = this.serverDataProvider.GetComponentTemplateInfoByRevisionGuid(revisionGuid, out isAdded);
            if (value == null)
            {
                return null;
            }

            var componentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.LibraryComponentTemplate, string.Empty, value.Name, value.ItemGuid, value.RevisionGuid);
            return componentTemplate;
        }

        /// <summary>
        /// 사용 가능한 컴포넌트 고유 필드 목록 얻기
        /// </summary>
        /// <param name="configurationList">라이브러리 구성 설정 목록</param>
        /// <returns>모든 라이브러리에 공통인 고유 필드 목록</returns>
        public List<ValueSettingsString> GetAvailableComponentUniqueFieldList(ILibraryConfiguration[] configurationList)
        {
            if (configurationList == null || !configurationList.Any())
            {
                // Null or empty input returns null here, unlike GetAvailableComponentTypeList,
                // which returns an empty list, so callers must check for null.
                return null;
            }

            var libraryList = configurationList.Cast<ILibrary>();
            int libraryCount = libraryList.Count();

            // A field is kept only if its count across all libraries equals the library count.
            // With 3 libraries, a field listed by all 3 stays and one listed by 2 is dropped. A
            // library that lists the same field twice would count twice and could let a field
            // missing from another library pass.
            return libraryList.SelectMany(i => i.Settings.GetAvailableUniqueFieldList()).GroupBy(i => i).Where(i => i.Count() == libraryCount)
                .Select(i => new ValueSettingsString(i.Key)).OrderBy(i => i.Value).ToList();
        }

        /// <summary>
        /// 연관 컴포넌트 템플릿 가져오기
        /// </summary>
        /// <param name="componentTypeName">컴포넌트 타입 이름</param>
        /// <param name="componentTemplate">컴포넌트 템플릿</param>
        /// <param name="isAddedToCache">true - 조회된 정보를 캐시에 추가</param>
        /// <returns>true - 연관 컴포넌트 유형이 있음</returns>
        public bool GetAssociatedComponentTemplate(string componentTypeName, out ValueSettingsComponentTemplate componentTemplate, out bool isAddedToCache)
        {
            string componentTemplateRevisionGuid = this.serverDataProvider.GetAssociatedComponentTemplateRevisionGuid(componentTypeName);
            // A null or empty revision Guid means there is no association; both out values are set
            // before returning because C# requires every out parameter to be assigned.
            if (string.IsNullOrEmpty(componentTemplateRevisionGuid))
            {
                componentTemplate = null;
                isAddedToCache = false;
                return false;
            }

            componentTemplate = GetComponentTemplate(componentTemplateRevisionGuid, out isAddedToCache);
            // An association that exists but whose template cannot be found still returns false,
            // with componentTemplate set to null.
            return componentTemplate != null;
        }

        /// <summary>
        /// 사용 가능한 Life Cycle Definition 목록 얻기
        /// </summary>
        /// <returns>Life Cycle Definition 목록</returns>
        public List<LifeCycleDefinition> GetAvailableLifeCycleDefinitionList(string contentTypeGuid)
        {
            return this.serverDataProvider.GetLifeCycleDefinitionManager().FindLifeCycleDefinitionList(contentTypeGuid);
        }

        /// <summary>
        /// 사용 가능한 Revision Naming Scheme 목록 얻기
        /// </summary>
        /// <param name="contentTypeGuid">컨텐츠 타입 Guid</param>
        /// <returns>Revision Naming Scheme 목록</returns>
        public List<RevisionNamingScheme> GetAvailableRevisionNamingSchemeList(string contentTypeGuid)
        {
            return this.serverDataProvider.GetRevisionNamingSchemeManager().FindRevisionNamingSchemeList(contentTypeGuid);
        }

        /// <summary>
        /// 아이템 네이밍 스킴 얻기
        /// </summary>
        /// <param name="folder">마이그레이션 폴더</param>
        /// <param name="checkTemplate">true - 라이브러리 컴포넌트 템플릿 설정값 체크</param>
        /// <param name="source">아이템 네이밍 스킴을 얻어온 출처 유형</param>
        /// <returns>아이템 네이밍 스킴</returns>
        public string GetItemNamingScheme(IULB_Folder folder, bool checkTemplate, out DataSource source)
        {
            return this.serverDataProvider.GetItemNamingScheme(folder, checkTemplate, out source);
        }

        /// <summary>
        /// 사용 가능한 컴포넌트 유형 목록 얻기
        /// </summary>
        /// <param name="libraryList">라이브러리 목록</param>
        /// <returns>컴포넌트 유형 목록</returns>
        private List<ComponentTypeTreeItem> GetAvailableComponentTypeList(ILibrary[] libraryList)
        {
            // "None" is always the first entry, even when no library is given.
            List<ComponentTypeTreeItem> resultList = new List<ComponentTypeTreeItem>();
            resultList.Add
            (
                new ComponentTypeTreeItem
                {
                    Name = "None"
                }
            );

            if (libraryList == null || !libraryList.Any())
            {
                return resultList;
            }

            resultList.Add
            (
                new ComponentTypeTreeItem
                {
                    Name = "[LibraryName]"
                }
            );

            // The table-name placeholders are offered only when every library passes
            // IsAllDBLibraries.
            if (CommonHelper.IsAllDBLibraries(libraryList))
            {
                resultList.Add
                (
                    new ComponentTypeTreeItem
                    {
                        Name = "[TableName]"
                    }
                );

                resultList.Add
                (
                    new ComponentTypeTreeItem
                    {
                        Name = "[LibraryName]\\[TableName]"
                    }
                );
            }

            IEnumerable<ComponentTypeTreeItem> componentTypeList = this.serverDataProvider.GetComponentTypes();
            ComponentTypeTreeItem nativeComponentType = GetNativeComponentTypeForAllLibraries(libraryList);
            if (nativeComponentType != null)
            {
                List<ComponentTypeTreeItem> tempList = componentTypeList.ToList();
                // The native type is added only when no server type has the same name under
                // IsSameText, so the list never holds that name twice. The list is re-sorted by
                // name only when something was added; otherwise the provider's order is kept.
                if (!tempList.Exists(i => i.Name.IsSameText(nativeComponentType.Name)))
                {
                    tempList.Add(nativeComponentType);
                    componentTypeList = tempList.OrderBy(i => i.Name);
                }
            }

            // Placeholder entries stay ahead of the component types, whatever order the types end
            // up in.
            resultList.AddRange(componentTypeList);
            return resultList;
        }

        /// <summary>
        /// 모든 라이브러리 네이티브 컴포넌트 유형 얻기
        /// </summary>
        /// <param name="libraryList">라이브러리 컨테이너 목록</param>
        /// <returns>네이티브 컴포넌트 유형</returns>
        private ComponentTypeTreeItem GetNativeComponentTypeForAllLibraries(ILibrary[] libraryList)
        {
            // First() throws on an empty array; the caller rules that out by returning earlier for
            // an empty list.
            string nativeComponentTypeName = libraryList.First().NativeComponentTypeName;
            // A native type is returned only when the first library has a non-empty name and every
            // library's name matches it under IsSameText. With a single library the All check is
            // skipped.
            if (string.IsNullOrEmpty(nativeComponentTypeName) || libraryList.Length > 1 && !libraryList.All(i => i.NativeComponentTypeName.IsSameText(nativeComponentTypeName)))
            {
                return null;
            }

            return new ComponentTypeTreeItem
            {
                Name = nativeComponentTypeName,
            };
        }
    }
}
