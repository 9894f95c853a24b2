/*
 * Bindable wrapper over a native 3D movie. Title, FrameRate and InterpolationMethod read from and
 * write to the native object, notifying only on an actual change; Id and Duration are read-only.
 * Frames holds KeyFrame wrappers and starts empty until MovieHelper.FillKeyFrames replaces it. The
 * movie listens to its current Frames collection and re-raises any key frame's property change as
 * a change of Frames. Bindings on the movie therefore refresh when a frame is edited.
 */
using System.Linq;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using RT_MSO_I2_I2_ItemCollectionInterface;
using RT_PCB3DMovieMakerInterface;
using RT_PCBInterface;

namespace Melnotro.PCB.DocumentViews
{
    public sealed class Movie : NotifyPropertyChangedBase
    {
        private ObservableItemsCollection<KeyFrame> frames;

        /// <summary>
        /// Leaves Pcb3DMovie null, so Title, Id and the other native-backed members dereference
        /// null until a native movie is supplied.
        /// </summary>
        public Movie()
        {
            Frames = new ObservableItemsCollection<KeyFrame>();
        }

        public Movie(IPCB_3DMovie pcb3dMovie)
        {
            Pcb3DMovie = pcb3dMovie;
            Frames = new ObservableItemsCollection<KeyFrame>();
        }

        public string Title {
            get { return Pcb3DMovie.GetState_Name(); }
            set {
                if (Title != value) {
                    Pcb3DMovie.SetState_Name(value);
                    OnPropertyChanged("Title");
                }
            }
        }

        public IPCB_3DMovie Pcb3DMovie { get; private set; }

        public int Id {
            get { return Pcb3DMovie.GetState_MovieId(); }
        }

        public int FrameRate {
            get => Pcb3DMovie.GetState_FrameRate();
            set {
                if (FrameRate != value) {
                    Pcb3DMovie.SetState_FrameRate(value);
                    OnPropertyChanged("FrameRate");
                }
            }
        }

        public double Duration {
            get { return Pcb3DMovie.GetState_Duration(); }
        }

        public TPCB_3DKeyFrameInterpolationMethod InterpolationMethod {
            get => Pcb3DMovie.GetState_FrameInterpolationMethod();
            set {
                if (InterpolationMethod != value) {
                    Pcb3DMovie.SetState_FrameInterpolationMethod(value);
                    OnPropertyChanged("InterpolationMethod");
                }
            }
        }

        public ObservableItemsCollection<KeyFrame> Frames {
            get { return frames; }
            set {
                // The handler is detached from the outgoing collection before replacement, so the
                // old collection no longer raises changes on this movie. Assigning null simply
                // drops the subscription.
                if (frames != null) {
                    frames.ItemChanged -= OnFrameChanged;
                }

                Set(ref frames, value, "Frames");

                // The handler is attached to the collection now stored in the field, which is
                // whatever Set left there.
                if (frames != null) {
                    frames.ItemChanged += OnFrameChanged;
                }
            }
        }

        public override string ToString()
        {
            var strId = Id.ToString();
            var strFR = FrameRate.ToString();
            var strD = Duration.ToString();
            var strIm = InterpolationMethod.ToString();
            // Each frame is rendered with KeyFrame.ToString and the results are joined with
            // commas.
            var strKfs = string.Join<KeyFrame>(",", this.Frames);
            return $"3DMovie(Id:{strId}, FrameRate:{strFR}, Duration:{strD}, Title:{this.Title}, Interpolation:{strIm}, Frames:[{strKfs}])";
        }

        /// <summary>
        /// Turns an edit of any single frame into a change notification for the whole Frames
        /// property.
        /// </summary>
        private void OnFrameChanged(object sender, ItemPropertyChangedEventArgs<KeyFrame> e)
        {
            OnPropertyChanged(nameof(Frames));
        }
    }
}
