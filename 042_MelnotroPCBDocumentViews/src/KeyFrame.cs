/*
 * Bindable wrapper over a native 3D key frame. Every getter reads the native object on each call,
 * so nothing is cached. The SubTitle and Duration setters write back and raise a property change.
 */
using System;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using RT_PCB3DMovieMakerInterface;

namespace Melnotro.PCB.DocumentViews
{
    public sealed class KeyFrame : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Leaves Pcb3DKeyFrame null; every property getter then dereferences null.
        /// </summary>
        public KeyFrame()
        {
        }

        public KeyFrame(IPCB_3DKeyFrame frame)
        {
            Pcb3DKeyFrame = frame;
        }

        public IPCB_3DKeyFrame Pcb3DKeyFrame { get; private set; }

        public int Id {
            get { return Pcb3DKeyFrame.GetState_ID(); }
        }

        public string SubTitle {
            get { return Pcb3DKeyFrame.GetState_SubTitle(); }
            set {
                // Notifies only when the native subtitle differs from the new value.
                if (SubTitle != value) {
                    Pcb3DKeyFrame.SetState_SubTitle(value);
                    OnPropertyChanged("SubTitle");
                }
            }
        }

        public double Time {
            get { return Pcb3DKeyFrame.GetState_Time(); }
        }

        public double Zoom {
            get { return Pcb3DKeyFrame.GetState_Zoom(); }
        }

        public double Duration {
            get { return Pcb3DKeyFrame.GetState_Duration(); }
            set {
                // Differences of 1e-5 or less are ignored. For example, a current value of 2.0 and
                // a new value of 2.000001 change nothing and raise no notification.
                if (Math.Abs(Duration - value) > 1e-5 && Duration != value) {
                    Pcb3DKeyFrame.SetState_Time(value);
                    OnPropertyChanged("Duration");
                }
            }
        }

        public float BendingDegree {
            get { return Pcb3DKeyFrame.GetState_BendingDegree(); }
        }

        /// <summary>
        /// Reads every value fresh from the native frame. The numbers are formatted with the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            var strId = Id.ToString();
            var strTime = Time.ToString();
            var strDur = Duration.ToString();
            var strZoom = Zoom.ToString();
            var strBd = BendingDegree.ToString();
            return $"KeyFrame(Id:{strId}, Time:{strTime}, Duration:{strDur}, Zoom:{strZoom}, Title:{SubTitle}, BD:{strBd})";
        }
    }
}
