/*
 * Maps one IMBA_ColorOption to a SystemColorDataObject and back.
 */
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using RT_MBA.ViewConfiguration;

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration
{
    public class MultiboardAssemblySystemColorRepository : MultiboardAssemblyRepositoryBase<SystemColorDataObject, IMBA_ColorOption>
    {
        public MultiboardAssemblySystemColorRepository(IMBA_ColorOption source) : base(source)
        {
        }

        public override SystemColorDataObject Read()
        {
            // Names differ between the two sides: IsEnabled holds whether the option may be
            // disabled, while IsChecked holds whether it is enabled.
            return new SystemColorDataObject()
            {
                IsEnabled = Source.GetState_AllowDisable(),
                Name = Source.GetState_Name(),
                IsChecked = Source.GetState_Enabled(),
                IsSingleColor = Source.GetState_SingleColor(),

                Color = Source.GetState_Color1(),
                Color2 = Source.GetState_Color2()
            };
        }

        public override void Write(SystemColorDataObject dataObject)
        {
            // Only IsChecked and both colors are written back; IsEnabled, IsSingleColor and Name
            // are not, and Color2 is written even for a single-color option.
            Source.SetState_Enabled(dataObject.IsChecked);
            Source.SetState_Color1(dataObject.Color);
            Source.SetState_Color2(dataObject.Color2);
        }
    }
}
