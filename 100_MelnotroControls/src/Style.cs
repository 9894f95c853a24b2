/*
 * Holds the application-wide palette as static colors, plus the pens, brushes and fonts built from
 * them, and pushes that palette onto trees of WinForms and DevExpress controls. The static
 * constructor seeds system-color defaults. An Init overload then replaces them, either from the
 * registered skin's own color table or from a text of "key=#hex" lines, and CreatePrimitives
 * rebuilds the drawing objects to match. ApplySkin walks a control tree recursively and hooks
 * ControlAdded so children added later are styled as well, while ApplyDefaultStyle moves a tree
 * toward a flat, non-skinned look. A skin-name Init must run before ApplySkin, which does nothing
 * while SkinName is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melnotro.Controls.Custom;
using Melnotro.Controls.Interfaces;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace Melnotro.Controls
{
    /// <summary>
    /// Static, so every color and primitive here is shared process-wide, and each Init call changes
    /// what all later painting code reads.
    /// </summary>
    public static class Style
    {
        /// <summary>
        /// Null until a skin-name Init runs, which keeps ApplySkin a no-op; it is compared against
        /// DarkSkinName to pick dark-only colors and the grid focus pen.
        /// </summary>
        public static string SkinName { get; private set; }
        /// <summary>
        /// The pen and brush properties are owned by this class: CreatePrimitives disposes and
        /// replaces them on every Init, so callers should neither dispose them nor keep references
        /// across an Init.
        /// </summary>
        public static Pen DefaultBorderPen { get; private set; }
        public static Brush DefaultControlBrush { get; private set; }
        public static Brush PanelBackgroundBrush { get; private set; }
        public static Color DefaultBorderColor { get; private set; }
        public static Color ActiveBorderControlColor { get; private set; }
        public static Color DarkBorderColor { get; private set; }

        public static Color DisabledTextColor { get; private set; }
        public static Color DisabledControlColor { get; private set; }
        public static Color DisabledUndefinedTextColor { get; private set; }
        public static Color DefaultTextColor { get; private set; }
        public static Color HighlightTextColor { get; private set; }
        public static Color HighlightBackgroundColor { get; private set; }
        public static Color VaultExplorerButtonColor { get; private set; }
        public static Brush DefaultTextBrush { get; private set; }
        public static Brush HighlightTextBrush { get; private set; }
        public static Brush MenuHighlightBrush { get; private set; }
        public static Brush DisabledTextBrush { get; private set; }
        public static Font MessageFont { get; private set; }
        public static Font VaultExplorerButtonFont { get; private set; }
        public static StringFormat MessageFormat { get; private set; }
        public static Pen GridLinePen { get; private set; }
        public static Brush GridHeaderBrush { get; private set; }
        public static Pen GridFocusPen { get; private set; }
        public static Color DefaultControlColor { get; private set; }
        public static Color FocusedColor { get; private set; }
        public static Pen FocusedPen { get; private set; }
        /// <summary>
        /// The properties from here down have public setters, but assigning them does not rebuild
        /// the derived pens and brushes (for example PanelBackgroundBrush); those only change on
        /// the next CreatePrimitives call.
        /// </summary>
        public static Color FormActiveColor { get; set; }
        public static Color FormInactiveColor { get; set; }
        public static Color ScrollBackgroundColor { get; set; }
        public static Color PanelBackgroundColor { get; set; }
        public static Color PanelGroup { get; set; }
        public static Color PlainArea { get; set; }
        public static Color GridHeaderColor { get; set; }
        public static Color WizardHeaderColor { get; set; }
        public static Color ErrorTextColor { get; set; }
        public static Color ErrorWarningColor { get; set; }
        public static Color ErrorFillColor { get; set; }

        public static Color ProgressForegroundColor { get; set; }
        public static Color ProgressBackgroundColor { get; set; }

        public static Color SystemEditBoxBack { get; set; }
        public static Color SystemPanelActiveCaption { get; set; }

        /// <summary>
        /// Lock object used only by DrawGrayBorder around its use of the shared DefaultBorderPen.
        /// </summary>
        private static object syncObj;
        /// <summary>
        /// Becomes true only at the end of the resource-based Init; once set, Init(string) returns
        /// at once, so the resource colors are not replaced by the skin's own colors.
        /// </summary>
        private static bool isCustomThemeInit;

        /// <summary>
        /// Compared by value against SkinName in the resource-based Init and in CreatePrimitives to
        /// choose dark-theme variants.
        /// </summary>
        public const string DarkSkinName = "Melnotro Dark Gray";
        public const string LightSkinName = "Melnotro Light Gray";

        /// <summary>
        /// Runs before any member is first used, so every color, font and primitive has a value
        /// even if no Init overload is ever called.
        /// </summary>
        static Style()
        {
            syncObj = new object();
            isCustomThemeInit = false;

            DefaultTextColor = SystemColors.WindowText;
            DefaultBorderColor = SystemColors.ControlDark;
            HighlightTextColor = Color.FromArgb(80, 80, 80);
            HighlightBackgroundColor = Color.FromArgb(97, 130, 163);
            VaultExplorerButtonColor = Color.FromArgb(245, 245, 245);

            DefaultControlColor = SystemColors.Control;
            ActiveBorderControlColor = SystemColors.Control;
            DisabledTextColor = Color.Silver;
            DisabledUndefinedTextColor = Color.Silver;
            DisabledControlColor = Color.DimGray;
            DarkBorderColor = SystemColors.ControlDark;
            FocusedColor = Color.Transparent;
            FormActiveColor = SystemColors.Control;
            FormInactiveColor = SystemColors.Control;
            ScrollBackgroundColor = SystemColors.Control;

            PanelBackgroundColor = SystemColors.Control;
            PanelGroup = SystemColors.Control;
            PlainArea = SystemColors.Control;
            GridHeaderColor = SystemColors.Control;
            WizardHeaderColor = SystemColors.Control;
            ErrorTextColor = Color.Red;
            ErrorWarningColor = Color.Yellow;
            ErrorFillColor = Color.FromArgb(162, 98, 98);

            // If constructing the Verdana fonts throws, the same point sizes are built from the
            // system default font family instead.
            try
            {
                MessageFont = new Font("Verdana", 12, FontStyle.Regular);
                VaultExplorerButtonFont = new Font("Verdana", 10, FontStyle.Regular);
            }
            catch
            {
                MessageFont = new Font(SystemFonts.DefaultFont.FontFamily, 12);
                VaultExplorerButtonFont = new Font(SystemFonts.DefaultFont.FontFamily, 10);
            }

            // Centers text both horizontally and vertically when drawn with this format into a
            // rectangle.
            MessageFormat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
            };

            // Builds the initial pens and brushes from the defaults above; the grid pen and brush
            // read the grid skin currently selected in UserLookAndFeel.Default.
            CreatePrimitives();
        }

        /// <summary>
        /// Keeps the platform look: enables the Windows XP theme and turns off skinned forms,
        /// without changing SkinName, so ApplySkin stays inactive unless SkinName was already set.
        /// </summary>
        public static void Init()
        {
            UserLookAndFeel.Default.UseWindowsXPTheme = true;
            SkinManager.DisableFormSkins();
        }

        public static void Init(string skinName)
        {
            // Once resource colors have been loaded, this overload is ignored entirely, including
            // the skin name it was given.
            if (isCustomThemeInit)
            {
                return;
            }

            SkinName = skinName;
            UserLookAndFeel.Default.SkinName = skinName;
            UserLookAndFeel.Default.UseWindowsXPTheme = true;
            // Registers the assembly that contains MelnotroSkins with the skin manager, so that
            // custom skin names resolve before the skin is looked up below.
            Assembly assembly = typeof(MelnotroSkins).Assembly;
            SkinManager.Default.RegisterAssembly(assembly);
            // Looked up after SkinName is assigned to the default look-and-feel, so the colors
            // read below come from the requested skin.
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            DefaultTextColor = skin.Colors.GetColor(CommonColors.WindowText);
            // Named entries such as "BorderColor", "VaultExplorerButton" and "FormActiveColor" are
            // custom keys in the skin's color table; the resource-based Init writes the same keys
            // back.
            DefaultBorderColor = skin.Colors.GetColor("BorderColor");
            VaultExplorerButtonColor = skin.Colors.GetColor("VaultExplorerButton");
            HighlightTextColor = skin.Colors.GetColor(CommonColors.HighlightText);
            HighlightBackgroundColor = skin.Colors.GetColor(CommonColors.Highlight);
            DefaultControlColor = skin.Colors[CommonColors.Control];
            DisabledTextColor = skin.Colors.GetColor(CommonColors.DisabledText);
            DisabledUndefinedTextColor = skin.Colors.GetColor(CommonColors.DisabledText);
            DisabledControlColor = skin.Colors.GetColor(CommonColors.DisabledControl);
            FormActiveColor = skin.Colors.GetColor("FormActiveColor");
            FormInactiveColor = skin.Colors.GetColor("FormInactiveColor");
            // On this path, the panel background, panel group and plain-area colors all mirror the
            // skin's control color.
            PanelBackgroundColor = DefaultControlColor;
            PanelGroup = PanelBackgroundColor;
            PlainArea = DefaultControlColor;
            ActiveBorderControlColor = skin.Colors[CommonColors.Control];
            GridHeaderColor = skin.Colors[GridSkins.SkinHeader];
            WizardHeaderColor = skin.Colors[GridSkins.SkinHeader];
            ErrorTextColor = skin.Colors.GetColor("Critical");
            ErrorWarningColor = skin.Colors.GetColor("Warning");
            ScrollBackgroundColor = skin.Colors.GetColor("ScrollBackgroundColor");

            // These two colors are fixed regardless of which skin was chosen.
            DarkBorderColor = Color.FromArgb(49, 49, 49);
            FocusedColor = Color.FromArgb(176, 209, 255);
            
            // Start and end are the same color, so progress bars styled by ApplySkin draw as a
            // solid fill.
            ProgressBackgroundColor = Color.CornflowerBlue;
            ProgressForegroundColor = Color.CornflowerBlue;

            // Rebuilds the pens and brushes so they reflect the colors just read from the skin.
            CreatePrimitives();
        }

        /// <summary>
        /// Has no guard, so it can be called repeatedly, and each call overrides all colors; it
        /// also sets the flag that makes later Init(string) calls do nothing.
        /// </summary>
        public static void Init(string skinName, string resources)
        {
            SkinName = skinName;
            UserLookAndFeel.Default.SkinName = skinName;
            UserLookAndFeel.Default.UseWindowsXPTheme = true;
            Assembly assembly = typeof(MelnotroSkins).Assembly;
            SkinManager.Default.RegisterAssembly(assembly);
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);

            // Every key read below must be present in the text; the dictionary indexer throws
            // KeyNotFoundException for any missing name.
            Dictionary<string, Color> resourceColors = GetResourceColors(resources);

            DefaultTextColor = resourceColors["SystemDefaultFont"];
            DefaultBorderColor = resourceColors["SystemBorder"];
            VaultExplorerButtonColor = resourceColors["ButtonNormalBackgroundKey"];
            HighlightTextColor = resourceColors["SystemSelectedFont"];
            HighlightBackgroundColor = resourceColors["SystemSelectedBack"];
            DefaultControlColor = resourceColors["SystemBackground"];
            DisabledTextColor = resourceColors["TextBoxDisabledForegroundKey"];
            DisabledUndefinedTextColor = resourceColors["SystemUndefinedValueFontDisabled2"];
            FormActiveColor = resourceColors["SystemFrameActive"];
            FormInactiveColor = resourceColors["SystemFrameInactive"];
            // The dark skin reuses the plain-area color for disabled controls, while any other
            // skin name uses the disabled-button color.
            DisabledControlColor = SkinName == DarkSkinName
                ? resourceColors["SystemPlainArea"]
                : resourceColors["SystemButtonDisabled"];
            ActiveBorderControlColor = resourceColors["TextBoxActiveBorderKey"];
            // Unlike the skin-only path, the dark border here is simply the same as the default
            // border.
            DarkBorderColor = DefaultBorderColor;
            FocusedColor = resourceColors["SystemSelectedBack"];
            PanelBackgroundColor = resourceColors["SystemPanelBody"];
            PanelGroup = resourceColors["SystemPanelGroup"];
            PlainArea = resourceColors["SystemPlainArea"];
            GridHeaderColor = resourceColors["SystemHeader"];
            WizardHeaderColor = resourceColors["SystemWizardHeader"];
            ErrorTextColor = resourceColors["SystemErrorText"];
            ErrorWarningColor = resourceColors["SystemWarningText"];
            ErrorFillColor = resourceColors["SystemErrorFill"];
            SystemEditBoxBack = resourceColors["SystemEditBoxBack"];
            SystemPanelActiveCaption = resourceColors["SystemPanelActiveCaption"];

            // The scroll background follows the panel body color rather than a dedicated key.
            ScrollBackgroundColor = resourceColors["SystemPanelBody"];

            // Writes the resource colors back into the live skin's color table, so DevExpress
            // controls that paint from the skin pick them up; this must come after the assignments
            // above.
            skin.Colors[TabSkins.SkinTabPane] = DefaultControlColor;
            skin.Colors[CommonColors.WindowText] = DefaultTextColor;
            skin.Colors["BorderColor"] = DefaultBorderColor;
            skin.Colors["VaultExplorerButton"] = VaultExplorerButtonColor;
            skin.Colors[CommonColors.HighlightText] = HighlightTextColor;
            skin.Colors[CommonColors.Highlight] = HighlightBackgroundColor;
            skin.Colors[CommonColors.Control] = DefaultControlColor;
            skin.Colors[CommonColors.DisabledText] = DisabledTextColor;
            skin.Colors[GridSkins.SkinGridRow] = DefaultControlColor;
            skin.Colors[CommonColors.HideSelection] = FocusedColor;
            skin.Colors[CommonColors.DisabledControl] = DisabledControlColor;
            skin.Colors[CommonColors.ReadOnly] = DisabledControlColor;
            skin.Colors["FormActiveColor"] = FormActiveColor;
            skin.Colors["FormInactiveColor"] = FormInactiveColor;
            skin.Colors["ScrollBackgroundColor"] = ScrollBackgroundColor;

            // Progress bars use the edit-box background and active panel caption colors loaded
            // above.
            ProgressBackgroundColor = SystemEditBoxBack;
            ProgressForegroundColor = SystemPanelActiveCaption;

            CreatePrimitives();
            // Set last, so a failed lookup earlier leaves the flag false and Init(string) can
            // still run.
            isCustomThemeInit = true;
        }

        /// <summary>
        /// Styles one control according to its concrete types and then recurses into its children;
        /// later type checks can overwrite colors set by earlier ones.
        /// </summary>
        public static void ApplySkin(Control control)
        {
            // Without a skin name from Init, no control is touched and no handler is attached.
            if (string.IsNullOrEmpty(SkinName))
            {
                return;
            }

            UserLookAndFeel.Default.SetSkinStyle(SkinName);
            // Removing before adding keeps exactly one handler per control even when ApplySkin
            // runs on the same control again, so each new child is styled once by
            // ApplySkinToNewChild.
            control.ControlAdded -= ApplySkinToNewChild;
            control.ControlAdded += ApplySkinToNewChild;

            // These skin objects are looked up after SetSkinStyle, so their elements reflect
            // SkinName.
            Skin commonSkin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            Skin editors = EditorsSkins.GetSkin(UserLookAndFeel.Default);
            Skin grid = GridSkins.GetSkin(UserLookAndFeel.Default);

            // Controls implementing this interface are told to stop their own custom drawing, so
            // the skin paints them.
            if (control is IMelnotroCustomControl)
            {
                (control as IMelnotroCustomControl).DisableCustomDraw();
            }

            // Opts the control out of the global default look-and-feel and pins it to the current
            // skin explicitly.
            if (control is ISupportLookAndFeel)
            {
                ISupportLookAndFeel styledControl = control as ISupportLookAndFeel;
                styledControl.LookAndFeel.Style = LookAndFeelStyle.Skin;
                styledControl.LookAndFeel.UseDefaultLookAndFeel = false;
                styledControl.LookAndFeel.UseWindowsXPTheme = false;
                styledControl.LookAndFeel.SkinName = SkinName;
            }

            // Applies to all editors except check boxes and editors whose parent is an
            // ExLookUpEdit or RoundedTextBox; those keep their existing border and appearance.
            if (control is BaseEdit && !(control is CheckEdit) && !(control.Parent is ComboBox.ExLookUpEdit) && !(control.Parent is RoundedTextBox))
            {
                (control as BaseEdit).BorderStyle = BorderStyles.Simple;
                BaseEdit edit = control as BaseEdit;
                Color commonBackColor = editors[EditorsSkins.SkinTextBox].Color.BackColor;
                edit.Properties.Appearance.BackColor = commonBackColor;
                edit.Properties.Appearance.BorderColor = DarkBorderColor;
                edit.Properties.AppearanceFocused.BorderColor = ActiveBorderControlColor;
                edit.Properties.AppearanceDisabled.BackColor = DisabledControlColor;
                edit.Properties.AppearanceDisabled.ForeColor = DisabledTextColor;
                edit.Properties.AppearanceReadOnly.BackColor = DisabledControlColor;
                edit.Properties.AppearanceReadOnly.ForeColor = DisabledTextColor;
            }
            // A TableLayoutPanel gets the control color here, but the TableLayoutPanel block
            // further down replaces it with the panel color.
            if (control is UserControl || control is SplitContainer || control is TableLayoutPanel)
            {
                control.BackColor = DefaultControlColor;
                control.ForeColor = DefaultTextColor;
            }
            if (control is Panel || control is PanelControl)
            {
                control.BackColor = PanelBackgroundColor;
                control.ForeColor = DefaultTextColor;
            }
            if (control is Form)
            {
                (control as Form).BackColor = DefaultControlColor;
                (control as Form).ForeColor = DefaultTextColor;
            }
            // Because of the else, a control matching VaultExplorerButton never reaches the
            // BaseRoundedEdit branch.
            if (control is VaultExplorerButton)
            {
                (control as VaultExplorerButton).CornerRadius = 4;
                (control as VaultExplorerButton).BorderColor = DefaultBorderColor;
                (control as VaultExplorerButton).Color = VaultExplorerButtonColor;
            }
            else if (control is BaseRoundedEdit)
            {
                (control as BaseRoundedEdit).CornerRadius = 4;

                // Read-only rounded edits get the default border color, while editable ones get
                // DarkBorderColor.
                if ((control as BaseRoundedEdit).ReadOnly)
                {
                    (control as BaseRoundedEdit).BorderColor = DefaultBorderColor;
                }
                else
                {
                    (control as BaseRoundedEdit).BorderColor = DarkBorderColor;
                }
            }
            // Moves the search button to the left side and sets the text to the default color.
            if (control is SearchEdit)
            {
                (control as SearchEdit).SearchButton.IsLeft = true;
                (control as SearchEdit).TextColor = DefaultTextColor;
            }
            // Read-only memo text keeps the normal text color rather than the disabled color set
            // in the BaseEdit block.
            if (control is MemoEdit)
            {
                (control as MemoEdit).Properties.AppearanceReadOnly.ForeColor = DefaultTextColor;
            }
            // Resetting the appearances clears any per-control colors, so the skin's tab painting
            // shows through.
            if (control is XtraTabControl)
            {
                (control as XtraTabControl).PaintStyleName = "Skin";
                (control as XtraTabControl).Appearance.Reset();
                (control as XtraTabControl).AppearancePage.Reset();
            }
            if (control is LabelControl)
            {
                (control as LabelControl).Appearance.ForeColor = DefaultTextColor;
            }
            if (control is Label)
            {
                (control as Label).ForeColor = DefaultTextColor;
            }
            if (control is DropDownLabel)
            {
                (control as DropDownLabel).TextColor = DefaultTextColor;
            }
            // Radio groups drop their border and use the panel color in every state, so they blend
            // into their container.
            if (control is RadioGroup)
            {
                (control as RadioGroup).BorderStyle = BorderStyles.NoBorder;
                RadioGroup radioGroup = (control as RadioGroup);
                radioGroup.Properties.Appearance.BackColor = PanelBackgroundColor;
                radioGroup.Properties.AppearanceDisabled.BackColor = PanelBackgroundColor;
                radioGroup.Properties.AppearanceReadOnly.BackColor = PanelBackgroundColor;
            }
            // The UltraFlat style set here replaces the Skin style assigned in the
            // ISupportLookAndFeel block, because it runs later.
            if (control is ProgressBarControl)
            {
                ProgressBarControl ctrl = control as ProgressBarControl;
                ctrl.Properties.StartColor = ProgressForegroundColor;
                ctrl.Properties.EndColor = ProgressForegroundColor;
                ctrl.Properties.ProgressViewStyle = ProgressViewStyle.Broken;
                ctrl.BorderStyle = BorderStyles.Simple;
                ctrl.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            }
            // Only a main view of type GridView is restyled; any other view type is left
            // untouched.
            if (control is GridControl)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = (control as GridControl).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view != null)
                {
                    view.Appearance.Reset();
                    view.PaintStyleName = "Skin";

                    if (view is IMelnotroCustomControl)
                    {
                        (view as IMelnotroCustomControl).DisableCustomDraw();
                    }
                }
            }
            // Header visual styles must be off, or WinForms ignores the header cell colors set
            // below; all fills come from the grid skin's header, row and line elements.
            if (control is DataGridView)
            {
                (control as DataGridView).EnableHeadersVisualStyles = false;
                DataGridView dgv = control as DataGridView;
                dgv.ColumnHeadersDefaultCellStyle.ForeColor = DefaultTextColor;
                dgv.ColumnHeadersDefaultCellStyle.BackColor = grid[GridSkins.SkinHeader].Color.BackColor;
                dgv.RowHeadersDefaultCellStyle.BackColor = grid[GridSkins.SkinGridRow].Color.BackColor;
                dgv.RowsDefaultCellStyle.BackColor = grid[GridSkins.SkinGridRow].Color.BackColor;
                dgv.RowsDefaultCellStyle.SelectionBackColor = commonSkin.Colors[CommonColors.Highlight];
                dgv.RowsDefaultCellStyle.SelectionForeColor = HighlightTextColor;
                dgv.DefaultCellStyle.BackColor = grid[GridSkins.SkinGridRow].Color.BackColor;
                dgv.DefaultCellStyle.SelectionBackColor = commonSkin.Colors[CommonColors.Highlight];
                dgv.DefaultCellStyle.SelectionForeColor = HighlightTextColor;
                dgv.GridColor = grid[GridSkins.SkinGridLine].Color.ForeColor;
                dgv.BackgroundColor = grid[GridSkins.SkinGridRow].Color.BackColor;
            }
            // Tree lists get a transparent empty area, a fixed row height of 16 and no focus
            // rectangle.
            if (control is Tree.ExTreeList)
            {
                (control as Tree.ExTreeList).EmptyColor = Color.Transparent;
                (control as Tree.ExTreeList).EmptyTextColor = DefaultTextColor;
                (control as Tree.ExTreeList).RowHeight = 16;
                (control as Tree.ExTreeList).OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            }
            // Resetting each tab item's appearances lets the skin paint them in every state.
            if (control is BackstageViewControl)
            {
                (control as BackstageViewControl).PaintStyle = BackstageViewPaintStyle.Default;
                foreach (BackstageViewTabItem btn in (control as BackstageViewControl).Items.OfType<BackstageViewTabItem>())
                {
                    btn.Appearance.Reset();
                    btn.AppearanceSelected.Reset();
                    btn.AppearanceDisabled.Reset();
                    btn.AppearanceHover.Reset();
                }
            }
            // The client panel's appearance is reset before its colors are set, so the panel and
            // text colors apply over a clean appearance.
            if (control is BackstageViewClientControl)
            {
                BackstageViewClientControl panelControl = control as BackstageViewClientControl;
                panelControl.Appearance.Reset();
                panelControl.BackColor = PanelBackgroundColor;
                panelControl.ForeColor = DefaultTextColor;
            }
            // Runs after the UserControl/SplitContainer/TableLayoutPanel block, so table layouts
            // end up with the panel color rather than the control color.
            if (control is TableLayoutPanel)
            {
                (control as TableLayoutPanel).BackColor = PanelBackgroundColor;
                (control as TableLayoutPanel).ForeColor = DefaultTextColor;
            }

            // Reads the non-public instance field named "components" by reflection; if the type
            // has no such field, or it is not an IContainer, the result is null and this step is
            // skipped.
            IContainer container = control.GetType().GetField("components", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(control) as IContainer;

            if (container != null)
            {
                foreach (object component in container.Components)
                {
                    // Each BarManager's controller is pinned to the current skin, and hovered
                    // items in bars, main menus and submenus use the highlight text color.
                    if (component is BarManager)
                    {
                        BarAndDockingController controller = (component as BarManager).GetController();
                        controller.LookAndFeel.Style = LookAndFeelStyle.Skin;
                        controller.LookAndFeel.UseDefaultLookAndFeel = false;
                        controller.LookAndFeel.UseWindowsXPTheme = false;
                        controller.LookAndFeel.SkinName = SkinName;
                        controller.AppearancesBar.BarAppearance.Hovered.ForeColor = HighlightTextColor;
                        controller.AppearancesBar.BarAppearance.Hovered.Options.UseForeColor = true;
                        controller.AppearancesBar.MainMenuAppearance.Hovered.ForeColor = HighlightTextColor;
                        controller.AppearancesBar.MainMenuAppearance.Hovered.Options.UseForeColor = true;
                        controller.AppearancesBar.SubMenu.AppearanceMenu.Hovered.ForeColor = HighlightTextColor;
                        controller.AppearancesBar.SubMenu.AppearanceMenu.Hovered.Options.UseForeColor = true;
                    }
                }
            }

            // Recursion depth equals the depth of the control tree, and each visited child also
            // gets its own ControlAdded hook.
            foreach (object cntrl in control.Controls)
            {
                if (cntrl is Control)
                {
                    ApplySkin(cntrl as Control);
                }
            }
        }

        /// <summary>
        /// Moves a control tree toward a flat, non-skinned look. It ignores SkinName and does not
        /// remove ControlAdded hooks left by ApplySkin, so children added later can still be
        /// skinned.
        /// </summary>
        public static void ApplyDefaultStyle(Control control)
        {
            if (control is ISupportLookAndFeel)
            {
                ISupportLookAndFeel styledControl = control as ISupportLookAndFeel;
                styledControl.LookAndFeel.Style = LookAndFeelStyle.Flat;
                styledControl.LookAndFeel.UseDefaultLookAndFeel = false;
                styledControl.LookAndFeel.UseWindowsXPTheme = true;
                // Clearing the skin name plus the Flat style means these controls no longer follow
                // SkinName.
                styledControl.LookAndFeel.SkinName = String.Empty;
            }
            if (control is XtraTabControl)
            {
                (control as XtraTabControl).PaintStyleName = "Melnotro";
                (control as XtraTabControl).BorderStyle = BorderStyles.NoBorder;
            }
            if (control is SimpleButton)
            {
                (control as SimpleButton).ShowFocusRectangle = DefaultBoolean.False;
            }
            if (control is CheckEdit)
            {
                (control as CheckEdit).Properties.AllowFocused = false;
            }
            if (control is UserControl)
            {
                (control as UserControl).BackColor = SystemColors.Control;
                (control as UserControl).ForeColor = SystemColors.ControlText;
            }
            if (control is GridControl)
            {
                (control as GridControl).SwitchPaintStyle("MixedXP");
                DevExpress.XtraGrid.Views.Grid.GridView view = (control as GridControl).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view != null)
                {
                    view.PaintStyleName = "MixedXP";
                }
            }
            foreach (object cntrl in control.Controls)
            {
                if (cntrl is Control)
                {
                    ApplyDefaultStyle(cntrl as Control);
                }
            }
        }

        /// <summary>
        /// Parses lines like "SystemBorder=#808080" into a map, so that line becomes key
        /// "SystemBorder" with Color (128,128,128). Lines are split on Environment.NewLine, and
        /// blank lines are dropped.
        /// </summary>
        private static Dictionary<string, Color> GetResourceColors(string resources)
        {
            Dictionary<string, Color> colors = new Dictionary<string, Color>();

            foreach (string line in resources.Split(new [] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] info = line.Split('=');

                // Lines with no '=' or more than one '=', or a value not starting with '#', are
                // skipped; keys are kept exactly as written, including any spaces.
                if (info.Count() == 2 && info[1].StartsWith("#"))
                {
                    Color value = System.Drawing.ColorTranslator.FromHtml(info[1]);
                    // Add throws ArgumentException if the same key appears twice.
                    colors.Add(info[0], value);
                }
            }

            return colors;
        }

        /// <summary>
        /// Each old object is disposed before being replaced, so repeated Init calls do not pile up
        /// GDI handles; the null-conditional calls cover the first run from the static constructor.
        /// </summary>
        private static void CreatePrimitives()
        {
            DefaultBorderPen?.Dispose();
            DefaultBorderPen = new Pen(DefaultBorderColor);
            DefaultTextBrush?.Dispose();
            DefaultTextBrush = new SolidBrush(DefaultTextColor);
            HighlightTextBrush?.Dispose();
            HighlightTextBrush = new SolidBrush(HighlightTextColor);
            // The grid line pen and header brush come from the grid skin elements, not from the
            // color properties.
            Skin grid = GridSkins.GetSkin(UserLookAndFeel.Default);
            GridLinePen?.Dispose();
            GridLinePen = new Pen(grid[GridSkins.SkinGridLine].Color.ForeColor);
            GridHeaderBrush?.Dispose();
            GridHeaderBrush = new SolidBrush(grid[GridSkins.SkinHeader].Color.BackColor);
            GridFocusPen?.Dispose();
            // A dotted focus pen that is white under the dark skin and orange under any other
            // skin, including when no skin name is set.
            GridFocusPen = new Pen(SkinName == DarkSkinName ? Color.White : Color.Orange)
            {
                DashStyle = DashStyle.Dot
            };
            DisabledTextBrush?.Dispose();
            DisabledTextBrush = new SolidBrush(DisabledTextColor);
            FocusedPen?.Dispose();
            FocusedPen = new Pen(FocusedColor);
            DefaultControlBrush?.Dispose();
            DefaultControlBrush = new SolidBrush(DefaultControlColor);
            PanelBackgroundBrush?.Dispose();
            PanelBackgroundBrush = new SolidBrush(PanelBackgroundColor);
            MenuHighlightBrush?.Dispose();
            MenuHighlightBrush = new SolidBrush(HighlightBackgroundColor);
        }

        /// <summary>
        /// Hooked by ApplySkin on each styled control, so a child added later is styled, along with
        /// its whole subtree.
        /// </summary>
        private static void ApplySkinToNewChild(object sender, ControlEventArgs e)
        {
            ApplySkin(e.Control);
        }

        /// <summary>
        /// Gives every BaseEdit a simple border in the default border color. It descends only into
        /// non-editor controls that have children, so controls nested inside an editor are not
        /// visited.
        /// </summary>
        public static void ApplyToControls(Control controlsOwner)
        {
            foreach (Control ctrl in controlsOwner.Controls)
            {
                if (ctrl is BaseEdit)
                {
                    (ctrl as BaseEdit).Properties.BorderStyle = BorderStyles.Simple;
                    (ctrl as BaseEdit).Properties.Appearance.BorderColor = DefaultBorderColor;
                }
                else if(ctrl.Controls.Count > 0)
                {
                    ApplyToControls(ctrl);
                }
            }
        }

        /// <summary>
        /// Paint handler that draws a one-pixel border around the sender's client area using the
        /// shared DefaultBorderPen.
        /// </summary>
        public static void DrawGrayBorder(object sender, PaintEventArgs e)
        {
            // The lock serializes use of the single shared pen across concurrent paint calls.
            lock (syncObj)
            {
                if (sender is Control)
                {
                    Rectangle rect = (sender as Control).ClientRectangle;
                    // DrawRectangle covers width+1 by height+1 pixels, so for a 100x20 client area
                    // the rectangle is 99x19, and its edges land on pixels 0 through 99 and 0
                    // through 19 inside the client.
                    Rectangle borderRect = new Rectangle(0, 0, rect.Width - 1, rect.Height - 1);
                    e.Graphics.DrawRectangle(DefaultBorderPen, borderRect);
                }
            }
        }
    }
}
