using Melnotro.ActiveBom;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    /// <summary>
    /// Чек, в котором логика выявления некорректных объектов реализуется плагином
    /// </summary>
    public class CustomCheck: BomCheck, IParameterDependedCheck
    {
        public CustomCheck(string id, BomChecks.Group group, string displayName, IssueLevel defaultLevel) : base(id, group, displayName, defaultLevel) { }

        /// <summary>
        /// Возвращает значение <see cref="ComponentIssue"/>, если проверка включена.
        /// </summary>
        /// <param name="settingsSource">источник настроек проверок</param>
        /// <param name="component">компонент проверки</param>
        /// <param name="specialLevel">специальный уровень, к которому необходимо привести результат. Если значение null - используется уровень ошибки из настроек</param>
        public ComponentIssue IssueIfEnabled(IBomValidationSettings settingsSource, IBomComponent component, string description = null, IssueLevel? specialLevel = null)
        {
            // The check counts as enabled only when the settings give a level; a null level means
            // it is switched off and no issue is returned, even if specialLevel is given.
            var settings = GetSettings(settingsSource);
            var level = settings.Level;
            // specialLevel replaces the configured level but does not enable the check;
            // description falls back to DisplayName.
            return level.HasValue
                ? new ComponentIssue(this, component, specialLevel ?? settings.Level.Value, description ?? DisplayName)
                : null;
        }

        /// <summary>
        /// Uses the same rule as IssueIfEnabled, so callers can skip the plugin work when it would
        /// yield null.
        /// </summary>
        public bool IsEnabled(IBomValidationSettings settings)
        {
            return GetSettings(settings).Level.HasValue;
        }

        /// <summary>
        /// Имя параметра, который используется для реализации проверки
        /// </summary>
        public string ParameterName { get; set; }
    }
}
