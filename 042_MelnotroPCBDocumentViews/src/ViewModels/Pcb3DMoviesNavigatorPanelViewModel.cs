/*
 * Backs a panel that lists a PCB board's 3D movies and their key frames, and turns list selection,
 * track bar movement and timer playback into camera updates on the board's graphical view. Each
 * Movie wraps a native movie from the board's movie manager, and most edits call the native movie
 * first and then rebuild the wrapper's Frames through MovieHelper.FillKeyFrames. The selected
 * movie, the selected frame, the focused grid row and the track bar position are shared state kept
 * in step by SelectMovie, SelectKeyFrame, SetState_TrackBar and SetTrackBarCurrentPosition.
 * Initialize must run before any refresh, because SetState_Controls does nothing while the
 * graphical view is unset. Refreshes come from Initialize, from UpdateFromBoard, and from a
 * no-parameter view notification whose code is 42.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.PCB.DocumentViews.Properties;
using D3DX9;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.XtraEditors.DXErrorProvider;
using DXP;
using GraphicalInterface;
using PCB3DMovieMakerInterfaces;
using PCBInterfaces;
using PCBViewNotificationsInterface;
using RT_ClientServerInterface;
using RT_Common;
using RT_PCB3DMovieMakerInterface;
using Button = Melnotro.Controls.Wpf.Button;

namespace Melnotro.PCB.DocumentViews.ViewModels
{
    public class Pcb3DMoviesNavigatorPanelViewModel : NotifyPropertyChangedBase, IServerViewNotificationHandler,
        IPCB3DMoviePanelInterface
    {
        private IPCB_Board2 pcbBoard;
        /// <summary>
        /// Stays null until Initialize runs, and SetState_Controls uses that null as its signal to
        /// skip work.
        /// </summary>
        private IPCBGraphicalViewInterface graphicalInterface;
        private Movie selectedMovie;
        private KeyFrame selectedFrame;
        private TrackBarPreview trackBar;
        /// <summary>
        /// Grid row of the focused key frame. The Can* guards read it as a list position, and row 0
        /// is the first frame, which can't be moved, deleted, inserted before or have its duration
        /// edited.
        /// </summary>
        private int focusedKeyFrameRowHandle;
        private bool isShowKeyFrameEditor;
        private bool hasNewKeyFrame;
        private bool isDocumentIn3DMode;
        private bool isPlayingMovie;
        private string selectedMovieTitle;
        private bool isMovieInEditMode;
        /// <summary>
        /// Drives playback by moving the track bar one position per tick.
        /// </summary>
        private DispatcherTimer playTimer;

        public ICommand MovieAddCommand { get; }
        public ICommand MovieEditCommand { get; }
        public ICommand MovieDeleteCommand { get; }
        public ICommand KeyFrameAddCommand { get; }
        public ICommand KeyFrameInsertCommand { get; }
        public ICommand KeyFrameDeleteCommand { get; }
        public ICommand KeyFrameEditCommand { get; }
        public ICommand KeyFrameUpdateCommand { get; }
        public ICommand KeyFrameMoveUpCommand { get; }
        public ICommand KeyFrameMoveDownCommand { get; }
        public ICommand PlayMovieRewindCommand { get; }
        public ICommand PlayMovieCommand { get; }
        public ICommand PlayMovieNextFrameCommand { get; }
        public ICommand PlayMoviePreviousFrameCommand { get; }
        public ICommand ShowContextMenuCommand { get; }
        public ICommand ValidateMovieTitleCommand { get; }

        public Movie SelectedMovie
        {
            get { return selectedMovie; }
            // Routes the change through SelectedMovieChangedExecute, which writes the field
            // itself, then raises the notification and copies the new title into
            // SelectedMovieTitle.
            set
            {
                if (selectedMovie != value)
                {
                    SelectedMovieChangedExecute(value);
                    OnPropertyChanged(nameof(SelectedMovie));
                    SelectedMovieTitle = SelectedMovie?.Title;
                }
            }
        }
        public string SelectedMovieTitle
        {
            get { return selectedMovieTitle; }
            set { Set(ref selectedMovieTitle, value, () => SelectedMovieTitle); }
        }
        public KeyFrame SelectedFrame
        {
            get { return selectedFrame; }
            // Setting this moves the track bar to the frame's time and closes the key frame
            // editor. SelectKeyFrame changes the selection without these side effects.
            set
            {
                if (selectedFrame != value)
                {
                    SelectedKeyFrameChangedExecute(value);
                    OnPropertyChanged(nameof(SelectedFrame));
                }
            }
        }
        public int FocusedKeyFrameRowHandle
        {
            get { return focusedKeyFrameRowHandle; }
            // Raises no change notification. A negative row while a frame is selected is stored as
            // 0.
            set
            {
                if (focusedKeyFrameRowHandle != value)
                    focusedKeyFrameRowHandle = selectedFrame != null && value < 0 ? 0 : value;
            }
        }
        public bool IsKeyFrameEditorShown
        {
            get { return isShowKeyFrameEditor; }
            set
            {
                if (isShowKeyFrameEditor != value)
                {
                    isShowKeyFrameEditor = value;
                    OnPropertyChanged(nameof(IsKeyFrameEditorShown));
                }
            }
        }
        public bool HasNewKeyFrame
        {
            get { return hasNewKeyFrame; }
            set
            {
                if (hasNewKeyFrame != value)
                {
                    hasNewKeyFrame = value;
                    OnPropertyChanged(nameof(HasNewKeyFrame));
                }
            }
        }
        public TrackBarPreview TrackBar => trackBar;
        public bool IsDocumentIn3DMode
        {
            get { return isDocumentIn3DMode; }
            private set
            {
                if (isDocumentIn3DMode != value)
                {
                    isDocumentIn3DMode = value;
                    OnPropertyChanged(nameof(IsDocumentIn3DMode));
                }
            }
        }
        public bool IsPlayingMovie
        {
            get { return isPlayingMovie; }
            private set
            {
                Set(ref isPlayingMovie, value, () => IsPlayingMovie);
            }
        }
        public bool IsMovieInEditMode
        {
            get { return isMovieInEditMode; }
            // Raises PropertyChanged even when the value is unchanged.
            set
            {
                isMovieInEditMode = value;
                OnPropertyChanged(nameof(IsMovieInEditMode));
            }
        }
        public ObservableItemsCollection<Movie> Movies3D { get; } = new ObservableItemsCollection<Movie>();

        public Pcb3DMoviesNavigatorPanelViewModel(ServerDocumentReference pcbDocumentReference)
        {
            // A dead reference is also reported as ArgumentNullException.
            if (pcbDocumentReference == null || !pcbDocumentReference.IsAlive)
                throw new ArgumentNullException(nameof(pcbDocumentReference));

            pcbBoard = (pcbDocumentReference.Document as IPCBDocumentInterface)?.GetIBoard();

            ValidateMovieTitleCommand = new DelegateCommand<GridCellValidationEventArgs>(ValidateTitle);
            MovieAddCommand = new RelayCommand<object>(p => DoAddMovie());
            MovieEditCommand = new RelayCommand<object>(p => DoEditMovie(), p => CanEditMovie());
            MovieDeleteCommand = new RelayCommand<object>(p => DoDeleteMovie(), p => CanEditMovie());
            KeyFrameAddCommand = new RelayCommand<object>(p => FrameAddCommandExecute());
            KeyFrameInsertCommand = new RelayCommand<object>(p => FrameInsertCommandExecute(), p => CanInsertFrame());
            KeyFrameDeleteCommand = new RelayCommand<object>(p => FrameDeleteCommandExecute(), p => CanDeleteFrame());
            // The command parameter is the grid column name, which CanEditFrame checks.
            KeyFrameEditCommand = new RelayCommand<string>(p => FrameEditCommandExecute(), CanEditFrame);
            KeyFrameUpdateCommand = new RelayCommand<object>(p => FrameUpdateCommandExecute(), p => CanUpdateFrame());
            KeyFrameMoveUpCommand = new RelayCommand<object>(p => FrameMoveUpCommandExecute(), p => CanMoveUpFrame());
            KeyFrameMoveDownCommand = new RelayCommand<object>(p => FrameMoveDownCommandExecute(), p => CanMoveDownFrame());
            PlayMovieRewindCommand = new RelayCommand<object>(p => PlayMovieRewindCommandExecute(), p=> CanPlayMovieRewind());
            PlayMovieCommand = new RelayCommand<object>(p => PlayMovieCommandExecute(), p => CanPlayMovie());
            PlayMovieNextFrameCommand = new RelayCommand<object>(p => PlayMovieNextFrameCommandExecute(), p => CanPlayMovieNextFrame());
            PlayMoviePreviousFrameCommand = new RelayCommand<object>(p => PlayMoviePreviousFrameCommandExecute(), p => CanPlayMoviePreviousFrame());
            ShowContextMenuCommand = new RelayCommand<object>(ShowContextMenuCommandExecute);
            Movies3D.CollectionChanged += Movies3D_CollectionChanged;

            trackBar = new TrackBarPreview();

            playTimer = new DispatcherTimer();
            playTimer.Tick += PlayTimer_Tick;
        }

        /// <summary>
        /// Must run before the panel can show anything. It resolves the graphical view, loads the
        /// movie list with frame 0 focused, and only then listens to track bar moves.
        /// </summary>
        internal void Initialize(object sender, RoutedEventArgs e)
        {
            graphicalInterface = pcbBoard.GetState_GraphicalView() as IPCBGraphicalViewInterface;

            SetState_Controls(0);
            trackBar.CurrentPositionChanged += TrackBar_CurrentPositionChanged;
        }

        /// <summary>
        /// Enabled unless the selected frame is already the first one in the list.
        /// </summary>
        private bool CanPlayMovieRewind()
        {
            return CanPlayMovie() && selectedFrame != null && selectedFrame.Id != SelectedMovie?.Frames?.FirstOrDefault()?.Id;
        }

        private void PlayMovieRewindCommandExecute()
        {
            SelectedFrame = SelectedMovie.Frames.FirstOrDefault();
        }

        /// <summary>
        /// Fires only when some frame has a larger Id than the selected one.
        /// </summary>
        private bool CanPlayMovieNextFrame()
        {
            return CanPlayMovie() && selectedFrame != null && SelectedMovie.Frames.Any(x => x.Id > selectedFrame.Id);
        }

        private void PlayMovieNextFrameCommandExecute()
        {
            // Takes the first frame in list order whose Id is greater. With Ids 0,1,2,3 and 1
            // selected, this gives 2.
            if (selectedFrame != null)
            {
                KeyFrame nextFrame = SelectedMovie.Frames.FirstOrDefault(x => x.Id > selectedFrame.Id);
                if (nextFrame != null)
                {
                    SelectedFrame = nextFrame;
                }
            }
        }

        private bool CanPlayMoviePreviousFrame()
        {
            return CanPlayMovie() && selectedFrame != null && SelectedMovie.Frames.Any(x => x.Id < selectedFrame.Id);
        }

        private void PlayMoviePreviousFrameCommandExecute()
        {
            if (selectedFrame != null)
            {
                // TakeWhile stops at the first frame whose Id is not smaller. With Ids 0,1,2,3 and
                // 2 selected, it yields 0,1, and LastOrDefault picks 1.
                KeyFrame nextFrame = SelectedMovie.Frames.TakeWhile(x => x.Id < selectedFrame.Id).LastOrDefault();
                if (nextFrame != null)
                {
                    SelectedFrame = nextFrame;
                }
            }
        }

        /// <summary>
        /// Playback and frame stepping need at least two frames, and stay off while the movie title
        /// or a key frame is being edited.
        /// </summary>
        private bool CanPlayMovie()
        {
            return !isMovieInEditMode && !isShowKeyFrameEditor && SelectedMovie != null && SelectedMovie.Frames.Count > 1;
        }

        /// <summary>
        /// Toggles play and pause. Starting from the end of the bar rewinds to position 0 first, so
        /// the timer has room to run.
        /// </summary>
        private void PlayMovieCommandExecute()
        {
            if (trackBar.CurrentPosition >= trackBar.Max && !IsPlayingMovie)
            {
                trackBar.CurrentPosition = 0;
            }

            IsPlayingMovie = !IsPlayingMovie;
            if (IsPlayingMovie)
            {
                // The interval comes from trackBar.Ticks read as TimeSpan ticks, and it is only
                // reassigned when it differs from the current interval.
                if (playTimer.Interval != TimeSpan.FromTicks((long)trackBar.Ticks))
                {
                    playTimer.Interval =  TimeSpan.FromTicks((long) trackBar.Ticks);
                }

                playTimer.Start();
            }
            else
            {
                playTimer.Stop();
            }

        }

        /// <summary>
        /// Advances one position per tick and stops playback once the position reaches Max.
        /// </summary>
        private void PlayTimer_Tick(object sender, EventArgs e)
        {
            if (trackBar.CurrentPosition < trackBar.Max)
            {
                trackBar.CurrentPosition++;
            }
            else
            {
                playTimer.Stop();
                IsPlayingMovie = false;
            }
        }

        /// <summary>
        /// Re-raises a change for the whole collection so bindings on Movies3D re-evaluate after
        /// adds and removes.
        /// </summary>
        private void Movies3D_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(Movies3D));
        }

        /// <summary>
        /// Only a Duration change moves frame times. The bar is rebuilt, the position re-derived,
        /// and the board marked as changed.
        /// </summary>
        private void SelectedFrame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(KeyFrame.Duration))
            {
                SetState_TrackBar();
                SetTrackBarCurrentPosition();
                pcbBoard.SetState_DocumentHasChanged();
            }
        }

        /// <summary>
        /// FrameRate scales every position, so both the bar scale and the current position are
        /// recomputed.
        /// </summary>
        private void SelectedMovie_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Movie.FrameRate))
            {
                SetState_TrackBar();
                SetTrackBarCurrentPosition();
            }
        }

        /// <summary>
        /// Unhooks the old movie before the field changes, so it stops driving the track bar. The
        /// new movie is hooked only after its frames and bar are rebuilt.
        /// </summary>
        private void SelectedMovieChangedExecute(Movie movieToSelect)
        {
            if (selectedMovie != null)
            {
                selectedMovie.PropertyChanged -= SelectedMovie_PropertyChanged;
            }
            selectedMovie = movieToSelect;
            if (selectedMovie != null)
            {
                IPCB3DMovieManager movieManager = GetMovieManager();
                // Pushes the wrapper's title into the native movie. This is how a title accepted
                // by ValidateTitle reaches the board.
                movieManager.GetState_3DMovieById(selectedMovie.Id).SetState_Name(selectedMovie.Title);
                if (movieManager.GetState_CurrentMovieID() != selectedMovie.Id)
                {
                    movieManager.SetState_CurrentMovieID(selectedMovie.Id);
                }
                MovieHelper.FillKeyFrames(selectedMovie);
            }
            SetState_TrackBar();
            if (selectedMovie != null)
            {
                selectedMovie.PropertyChanged += SelectedMovie_PropertyChanged;
            }
        }

        /// <summary>
        /// Positions are frames, calculated as Time × FrameRate. Time 2.4 at FrameRate 25 puts the
        /// bar at 60. This step needs a selected movie whenever the frame is non-null.
        /// </summary>
        private void SelectedKeyFrameChangedExecute(KeyFrame keyFrameToSelect)
        {
            if (selectedFrame != null)
            {
                selectedFrame.PropertyChanged -= SelectedFrame_PropertyChanged;
            }

            selectedFrame = keyFrameToSelect;
            TrackBar.CurrentPosition = selectedFrame == null ? 0 : Math.Round(selectedFrame.Time * selectedMovie.FrameRate);
            IsKeyFrameEditorShown = false;
            HasNewKeyFrame = false;
            if (selectedFrame != null)
            {
                selectedFrame.PropertyChanged += SelectedFrame_PropertyChanged;
            }
        }

        /// <summary>
        /// Turns the bar position back into a time (60 / 25 = 2.4) and selects the first frame
        /// whose Time is not earlier than that. The selection is left alone when no frame is
        /// selected, or when the found frame is already selected and isn't the first.
        /// </summary>
        private void TrackBar_CurrentPositionChanged(object sender, EventArgs e)
        {
            if (SelectedMovie != null && SelectedMovie.Frames.Count > 0)
            {
                double trackBarPosition = trackBar.CurrentPosition / SelectedMovie.FrameRate;
                for (int i = 0; i < SelectedMovie.Frames.Count; i++)
                {
                    if (trackBarPosition <= SelectedMovie.Frames[i].Time)
                    {
                        if (selectedFrame == null || SelectedFrame.Id == SelectedMovie.Frames[i].Id && SelectedFrame.Id != SelectedMovie.Frames.First().Id)
                        {
                            break;
                        }
                        // Uses the loop index as the frame id. SelectKeyFrame also leaves the bar
                        // where it is, unlike the SelectedFrame setter.
                        SelectKeyFrame(i);
                        break;
                    }
                }

                // The camera follows the interpolated state at the exact time, not the nearest key
                // frame. Nothing is drawn if interpolation returns null.
                var keyFrame = SelectedMovie.Pcb3DMovie.GetState_InterpolatedKeyFrame(trackBarPosition,
                    SelectedMovie.Pcb3DMovie.GetState_FrameInterpolationMethod());

                if (keyFrame != null)
                {
                    TD3DXVector3 e3 = keyFrame.GetState_LookAt();
                    TD3DXQuaternion q3 = keyFrame.GetState_EyeRotation();

                    // Applies the look-at point, the eye rotation quaternion and the zoom
                    // together, then the folding rate, and redraws once.
                    graphicalInterface.SetState_Camera(e3.x, e3.y, e3.z, q3.x, q3.y, q3.z, q3.w, keyFrame.GetState_Zoom());
                    graphicalInterface.SetState_FoldingRate(keyFrame.GetState_BendingDegree());
                    graphicalInterface.ZoomRedraw(false, false);
                }
            }
        }

        /// <summary>
        /// The parameter must be the ContextButtonBehavior. Its button supplies the menu and its
        /// CommandTarget supplies the placement target.
        /// </summary>
        private void ShowContextMenuCommandExecute(object obj)
        {
            Button button = (obj as ContextButtonBehavior).AssociatedObject as Button;
            UIElement target = (obj as ContextButtonBehavior).CommandTarget as UIElement;
            Point p = Mouse.GetPosition(button);
            ShowContextMenuForButton(button, p, target);
        }

        private void ShowContextMenuForButton(Button button, Point pointInButton, UIElement target)
        {
            if (button?.ContextMenu == null)
            {
                return;
            }

            // Subtracting the click point from the button size lines the menu up with the button
            // edge, wherever it was clicked. A 24-high button clicked at (30,10) gets
            // VerticalOffset 14 and HorizontalOffset −30.
            button.ContextMenu.VerticalOffset = button.RenderSize.Height - pointInButton.Y;
            button.ContextMenu.HorizontalOffset = -pointInButton.X;
            // Makes the menu at least two units wider than the button's rendered width.
            button.ContextMenu.Width = Math.Max(button.ActualWidth, button.RenderSize.Width + 2);
            button.ContextMenu.PlacementTarget = target;
            button.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// e.Row is the edited Movie, and its native movie is passed to the duplicate check with
        /// the new name. A duplicate marks the cell invalid with a critical error. Otherwise the
        /// name becomes SelectedMovieTitle, whichever row was edited.
        /// </summary>
        public void ValidateTitle(GridCellValidationEventArgs e)
        {
            IPCB3DMovieManager movieManager = GetMovieManager();
            IPCB3DMovie movie = (IPCB3DMovie)movieManager.GetState_3DMovieById(((Movie)e.Row).Id);
            string movieName = (string)e.Value;
            if (movieManager.IsDuplicateMovieName(movieName, movie))
            {
                e.IsValid = false;
                e.ErrorType = ErrorType.Critical;
                e.ErrorContent = String.Format(Resources.DuplicatedMovieNameErrorMessageArg0, e.Value);
            }
            else
            {
                SelectedMovieTitle = movieName;
            }
        }

        private bool CanEditMovie()
        {
            return SelectedMovie != null;
        }

        /// <summary>
        /// The native movie is created with an empty name, wrapped, selected, and then put in edit
        /// mode so the user types a title.
        /// </summary>
        private void DoAddMovie()
        {
            IPCB3DMovieManager movieManager = GetMovieManager();
            int movieId = movieManager.AddNew3DMovie(String.Empty);
            Movie movie = MovieHelper.CreateMovie((IPCB3DMovie)movieManager.GetState_3DMovieById(movieId));
            Movies3D.Add(movie);
            SelectMovie(movie.Id);
            DoEditMovie();
        }

        private void DoEditMovie()
        {
            IsMovieInEditMode = true;
        }

        private void DoDeleteMovie()
        {
            if (SelectedMovie != null)
            {
                IPCB3DMovieManager movieManager = GetMovieManager();
                // The list is only changed if the manager reports success. Selection then moves to
                // the manager's current movie, or to the first one, and its first frame.
                if (movieManager.Delete3DMovie(SelectedMovie.Id))
                {
                    Movies3D.Remove(SelectedMovie);
                    SelectMovie(movieManager.GetState_CurrentMovieID());
                    SelectKeyFrame();
                }
                // Runs even when the delete failed. It only adds native movies that are missing
                // from the list.
                FillMoviesList(false);
            }
        }

        private bool CanMoveDownFrame()
        {
            // Row 0 can't move. A row can move down only while it sits below the last frame's Id.
            return focusedKeyFrameRowHandle > 0 && focusedKeyFrameRowHandle < SelectedMovie.Frames.Last().Id;
        }

        private void FrameMoveDownCommandExecute()
        {
            if (SelectedFrame != null)
            {
                int currentId = SelectedFrame.Id;
                // With 4 frames, Id 2 moves to 3, while Id 3 (the last) and Id 0 stay put. The
                // pre-increment passes the target index to MoveKeyFrame, and that index is then
                // selected.
                if (SelectedMovie != null && SelectedFrame != null && currentId > 0 && currentId < SelectedMovie.Frames.Count - 1)
                {
                    ((IPCB3DMovie)SelectedMovie.Pcb3DMovie).MoveKeyFrame((IPCB3DKeyFrame)SelectedFrame.Pcb3DKeyFrame, ++currentId);
                    MovieHelper.FillKeyFrames(SelectedMovie);
                    SelectKeyFrame(currentId);
                    SetTrackBarCurrentPosition();
                }
            }
        }

        private bool CanMoveUpFrame()
        {
            // Row 1 can't move up, so nothing takes the place of row 0.
            return focusedKeyFrameRowHandle > 1;
        }

        private void FrameMoveUpCommandExecute()
        {
            if (SelectedFrame != null)
            {
                int currentId = SelectedFrame.Id;
                // Pre-decrement: Id 3 moves to index 2, and that index is selected after the
                // frames are rebuilt.
                if (SelectedMovie != null && SelectedFrame != null && currentId > 0)
                {
                    ((IPCB3DMovie)SelectedMovie.Pcb3DMovie).MoveKeyFrame((IPCB3DKeyFrame)SelectedFrame.Pcb3DKeyFrame, --currentId);
                    MovieHelper.FillKeyFrames(SelectedMovie);
                    SelectKeyFrame(currentId);
                    SetTrackBarCurrentPosition();
                }
            }
        }

        private bool CanUpdateFrame()
        {
            return SelectedFrame != null;
        }

        /// <summary>
        /// Asks the native movie to update the key frame by Id, then rebuilds the bar because frame
        /// times may change.
        /// </summary>
        private void FrameUpdateCommandExecute()
        {
            if (SelectedMovie != null && SelectedFrame != null)
            {
                (SelectedMovie.Pcb3DMovie as IPCB3DMovie)?.UpdateKeyFrame(SelectedFrame.Id);
                SetState_TrackBar();
            }
        }
        private bool CanEditFrame(string columnName)
        {
            // The Duration column of row 0 is read-only. Other columns of row 0 stay editable, and
            // nothing is editable when no row is focused.
            return focusedKeyFrameRowHandle >= 0 && (columnName != Resources.Column_3DMovie_KeyFrameDuration || focusedKeyFrameRowHandle != 0);
        }

        private void FrameEditCommandExecute()
        {
            IsKeyFrameEditorShown = true;
        }

        private bool CanDeleteFrame()
        {
            return SelectedFrame != null && focusedKeyFrameRowHandle > 0;
        }

        private void FrameDeleteCommandExecute()
        {
            if (SelectedMovie != null && SelectedFrame != null)
            {
                // Only deletes when the wrapper holds a native key frame.
                if (SelectedFrame.Pcb3DKeyFrame is IPCB3DKeyFrame)
                {
                    IPCB3DMovie movie2 = (IPCB3DMovie)SelectedMovie.Pcb3DMovie;
                    int currentId = SelectedFrame.Id;
                    movie2.DeleteKeyFrame(SelectedFrame.Id);
                    MovieHelper.FillKeyFrames(SelectedMovie);
                    // Selects the frame that slid into the deleted index. With 4 frames, deleting
                    // 1 selects the old 2. Deleting 3 leaves 3 frames, so 3 is out of range and
                    // the first frame is selected.
                    if (SelectedMovie.Frames.Count > 0 && currentId < SelectedMovie.Frames.Count)
                    {
                        SelectKeyFrame(currentId);
                    }
                    else
                    {
                        SelectKeyFrame();
                    }
                    SetState_TrackBar();
                    SetTrackBarCurrentPosition();
                }
            }
        }

        /// <summary>
        /// Appends a new native frame, finds it at the old Count index, and moves it into the
        /// selected frame's index, pushing the selected frame down. With 5 frames and 2 selected,
        /// the new frame goes from 5 to 2.
        /// </summary>
        private void FrameInsertCommandExecute()
        {
            if (SelectedMovie != null && SelectedFrame != null)
            {
                IPCB3DMovie pcbMovie = SelectedMovie.Pcb3DMovie as IPCB3DMovie;
                pcbMovie.AddNewKeyFrame("");
                int newFrameInList = SelectedMovie.Frames.Count;
                int selectedFrameIdInList = SelectedFrame.Id;
                MovieHelper.FillKeyFrames(SelectedMovie);
                IPCB3DKeyFrame newKeyFrame = SelectedMovie.Frames[newFrameInList].Pcb3DKeyFrame as IPCB3DKeyFrame;
                // When the selected index is 0, the new frame stays at the end. CanInsertFrame
                // keeps index 0 from reaching here through the command.
                if (selectedFrameIdInList > 0)
                {
                    pcbMovie.MoveKeyFrame(newKeyFrame, selectedFrameIdInList);
                    newFrameInList = selectedFrameIdInList;
                }
                // Frames are rebuilt a second time because the move changed the native order after
                // the first rebuild.
                MovieHelper.FillKeyFrames(SelectedMovie);
                SelectKeyFrame(newFrameInList);
                SetState_TrackBar();
                SetTrackBarCurrentPosition();
                // Marks the frame as new and opens the editor for it.
                HasNewKeyFrame = true;
                IsKeyFrameEditorShown = true;
            }
        }

        private bool CanInsertFrame()
        {
            // Inserting before the first frame is not allowed.
            return SelectedFrame != null && SelectedMovie.Frames.IndexOf(SelectedFrame) > 0;
        }

        private void FrameAddCommandExecute()
        {
            if (SelectedMovie != null)
            {
                IPCB3DMovie pcbMovie = SelectedMovie.Pcb3DMovie as IPCB3DMovie;
                // Uses the id returned by the native call to select the appended frame after the
                // rebuild.
                int id = pcbMovie.AddNewKeyFrame("");
                MovieHelper.FillKeyFrames(SelectedMovie);
                SelectKeyFrame(id);
                SetState_TrackBar();
                SetTrackBarCurrentPosition();
                HasNewKeyFrame = true;
                IsKeyFrameEditorShown = true;
            }
        }

        #region Implementation of IPCB3DMoviePanelInterface
        /// <summary>
        /// Reloads the panel and focuses the given key frame id when it lies within the selected
        /// movie's frames.
        /// </summary>
        public void UpdateFromBoard(int argToFocusKeyFrameID)
        {
            SetState_Controls(argToFocusKeyFrameID);
        }

        public void EnableDisableControls(bool argEnable)
        {
        }
        #endregion

        #region Implementation of IServerViewNotificationHandler

        /// <summary>
        /// Notifications of any other kind are ignored.
        /// </summary>
        void IServerViewNotificationHandler.ReceiveNotification(INotification notification)
        {
            // handle the notification
            if (notification is IViewNotification_NoParameter)
            {
                ProcessNotification_NoParameter(notification as IViewNotification_NoParameter);
            }
        }

        #endregion

        private void ProcessNotification_NoParameter(IViewNotification_NoParameter notification)
        {
            // Reloads the panel with the first frame focused. Other codes are ignored.
            if (notification.GetCode() == 42)
            {
                SetState_Controls(0);
            }
        }

        /// <summary>
        /// Fetched from the board on each call, not cached.
        /// </summary>
        private IPCB3DMovieManager GetMovieManager()
        {
            return (IPCB3DMovieManager)pcbBoard.GetState_PCB3DMovieManager();
        }

        /// <summary>
        /// Each pass overwrites Ticks, so it ends holding the last frame's position, and playback
        /// reads it as the timer interval.
        /// </summary>
        private void SetState_TrackBar()
        {
            if (SelectedMovie == null)
            {
                return;
            }
            for (int i = 0; i < SelectedMovie.Frames.Count; i++)
            {
                TrackBar.Ticks = Math.Round(SelectedMovie.Frames[i].Time * SelectedMovie.FrameRate);
            }

            if (SelectedMovie.Frames.Count > 0)
            {
                // Max is Duration × FrameRate rounded, so 6 at 25 gives 150. It is left unchanged
                // for a movie with no frames.
                TrackBar.Max = Math.Round(SelectedMovie.Duration * SelectedMovie.FrameRate);
            }
        }

        /// <summary>
        /// Rebuilds the view in order: list, selected movie, frames, focused frame, bar, position.
        /// It then writes the movie id back to the manager. The 3D flag is refreshed even when
        /// there are no movies.
        /// </summary>
        private void SetState_Controls(int frameIdToFocus = 0)
        {
            if (graphicalInterface == null)
            {
                return;
            }

            FillMoviesList(false);
            if (Movies3D.Any())
            {
                SelectMovie(GetMovieManager().GetState_CurrentMovieID());
            }
            if (SelectedMovie != null)
            {
                MovieHelper.FillKeyFrames(SelectedMovie);
                // An out-of-range id leaves the previous frame selection in place.
                if (frameIdToFocus > -1 && frameIdToFocus < SelectedMovie.Frames.Count)
                {
                    SelectKeyFrame(frameIdToFocus);
                }
                SetState_TrackBar();
                SetTrackBarCurrentPosition();
                GetMovieManager().SetState_CurrentMovieID(SelectedMovie.Id);
            }
            IsDocumentIn3DMode = graphicalInterface.Is3D();
        }

        /// <summary>
        /// Compares by reference to the native movie, so a rerun adds only new movies and never
        /// removes or duplicates one. An empty manager adds nothing.
        /// </summary>
        private void FillMoviesList(bool fillKeyFrames)
        {
            IPCB3DMovieManager movieManager = GetMovieManager();
            if (movieManager.GetState_Count() == 0)
            {
                return;
            }

            foreach (var nativeMovie in movieManager.Get3DMovieIterator().AsEnumerable<IPCB_3DMovie>())
            {
                if (!Movies3D.Any(x => ReferenceEquals(x.Pcb3DMovie, nativeMovie)))
                {
                    Movies3D.Add(MovieHelper.CreateMovie(nativeMovie));
                }
            }
        }

        /// <summary>
        /// An unknown id, or the default −1, falls back to the first movie, or to null when the
        /// list is empty. The field is set directly, so the manager sync and FrameRate hook done by
        /// the setter don't happen.
        /// </summary>
        private void SelectMovie(int movieId = -1)
        {
            selectedMovie = Movies3D.FirstOrDefault(m => m.Id == movieId) ?? Movies3D.FirstOrDefault();
            OnPropertyChanged(nameof(SelectedMovie));
            SelectedMovieTitle = SelectedMovie?.Title;
        }

        private void SelectKeyFrame(int frameId = -1)
        {
            // Falls back to the first frame, yet the focused row still records the requested id,
            // so the default −1 leaves the row at −1 while the first frame is selected.
            selectedFrame = SelectedMovie?.Frames.FirstOrDefault(m => m.Id == frameId) ?? SelectedMovie?.Frames.FirstOrDefault();

            focusedKeyFrameRowHandle = frameId;
            OnPropertyChanged(nameof(SelectedFrame));
        }

        /// <summary>
        /// Uses the same Time × FrameRate rounding as the SelectedFrame setter, and needs a
        /// selected movie whenever a frame is selected.
        /// </summary>
        private void SetTrackBarCurrentPosition()
        {
            TrackBar.CurrentPosition = SelectedFrame == null ? 0 : Math.Round(SelectedFrame.Time * SelectedMovie.FrameRate);
        }
    }
}
