/*
 * A rectangle object that shows a picture, held as a GDI+ Image. When the picture was loaded from
 * an .svg file the parsed SvgDocument is kept too, and for .emf and .wmf files the raw file bytes
 * are kept. Changing the file name or switching embedding off reloads the picture from disk
 * through FullPath, which searches several folders for the stored name. The needUpdateFromBmp flag
 * records that the picture differs from the serialized data in the data object. Export rebuilds
 * that data only while the flag is set, and Cylelor99Se import rebuilds the picture from it.
 * Drawing uses the SVG document when present and otherwise the picture, with colour modes other
 * than standard going through a colour matrix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes;
using Rt_Schematic;
using Rt_Util;
using RT_Workspace;
using rt_basic;
using Melnotro.Dxp.Interfaces;
using Melnotro.Dxp.Interfaces.RT_DB;
using DXP_DependentFilter;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using SCHInterfaces;
using Svg;
using Svg.Transforms;
using ISch_Object = SCHInterfaces.ISch_Object;
using TFileFormatVersion = RT_SchDataModel.TFileFormatVersion;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchImage : SchRectangle, Rt_Schematic.ISch_Image, Rt_Schematic.ISch_Rectangle,
        Rt_Schematic.ISch_GraphicalObject, Rt_Schematic.ISch_BasicContainer, SCHInterfaces.ISchImage,
        SCHInterfaces.IRectangle, SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer
    {
        /// <summary>
        /// In-memory picture used for drawing, hashing, sizing and export; null when nothing is
        /// loaded.
        /// </summary>
        private Image picture;
        /// <summary>
        /// Set only when loaded from an .svg file or imported. Drawing uses it in preference to
        /// picture.
        /// </summary>
        private SvgDocument svg;
        /// <summary>
        /// Raw bytes of an .emf or .wmf source, passed to the exporter with the picture.
        /// </summary>
        private byte[] emfRawData;
        /// <summary>
        /// Previous value's file is deleted from disk when a new temp name is set.
        /// </summary>
        private string tempFileName;
        private Bitmap buffer;
        /// <summary>
        /// True when the picture has changed since the data object's serialized image was written,
        /// so the next export must rewrite it.
        /// </summary>
        private bool needUpdateFromBmp;
        /// <summary>
        /// Message from the last failed load; an empty string means no error is recorded.
        /// </summary>
        private string errorText;

        private SchDataImage DataObject { get; }

        protected SchImage(SchDataImage dataObject) : base(dataObject)
        {
            this.errorText = string.Empty;
            // Falls back to the base data object cast to the image type when null is passed.
            DataObject = dataObject ?? ((SchContainer) this).DataObject as SchDataImage;
        }

        public static SchImage Create(SchDataImage dataObject)
        {
            SchImage obj = new SchImage(dataObject);
            obj.Init();
            return obj;
        }

        /// <summary>
        /// Clears all three picture forms after base initialisation, so a new object starts with no
        /// image.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this.picture = (Image) null;
            this.svg = (SvgDocument) null;
            this.emfRawData = (byte[]) null;
        }

        /// <summary>
        /// Releases the GDI+ picture after base teardown.
        /// </summary>
        public override void DestroyObject()
        {
            base.DestroyObject();
            this.FreeAndNilBitmap();
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eSchImage;

        /// <summary>
        /// The non-short-circuit | makes every key get processed even after one succeeds. The
        /// result is true if any key was applied. The Orientation value arrives as an int and is
        /// cast to TRotationBy90.
        /// </summary>
        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            return base.SetFromParameters(parameters) |
                   parameters.Process("FileName", new Action<string>(this.SetState_FileName)) |
                   parameters.Process("Orientation",
                       (Action<int>) (v => this.SetState_Orientation((TRotationBy90) v))) |
                   parameters.Process("KeepAspect", new Action<bool>(this.SetState_KeepAspect),
                       new Func<bool>(this.GetState_KeepAspect)) |
                   parameters.Process("Embedded", new Action<bool>(this.SetState_EmbedImage),
                       new Func<bool>(this.GetState_EmbedImage));
        }

        /// <summary>
        /// Saves the picture in its own raw format to memory and hashes the bytes with MD5. The
        /// result is 32 lowercase hex characters with the dashes removed, or an empty string when
        /// there is no picture.
        /// </summary>
        private string GetPictureHash()
        {
            if (this.picture == null)
                return string.Empty;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (MD5 md5 = MD5.Create())
                {
                    this.picture.Save((Stream) memoryStream, this.picture.RawFormat);
                    memoryStream.Position = 0;
                    return BitConverter.ToString(md5.ComputeHash((Stream) memoryStream)).Replace("-", "")
                        .ToLowerInvariant();
                }
            }
        }

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            this.AddFieldToHash<string>(parameters, "FileName", this.DataObject.GetFileName());
            this.AddFieldToHash<bool>(parameters, "EmbedImage", this.DataObject.GetEmbedImage());
            this.AddFieldToHash<int>(parameters, "Orientation", (int) this.DataObject.GetOrientation());
            this.AddFieldToHash<bool>(parameters, "KeepAspect", this.DataObject.GetKeepAspect());
            // Including the picture hash makes two images with the same file name but different
            // pixels hash differently.
            this.AddFieldToHash<string>(parameters, "Picture", this.GetPictureHash());
        }

        /// <summary>
        /// The target receives its own clones of the picture, SVG and EMF bytes. Its previous
        /// picture is disposed first by FreeAndNilBitmap. The buffer is shared by reference.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            if (!(container is SchImage schImage))
                return;
            schImage.errorText = this.errorText;
            schImage.FreeAndNilBitmap();
            schImage.picture = (Image) this.picture?.Clone();
            schImage.svg = (SvgDocument) ((SvgElement) this.svg)?.Clone();
            schImage.emfRawData = (byte[]) this.emfRawData?.Clone();
            schImage.buffer = this.buffer;
            schImage.DataObject.SetData(this.DataObject.GetData());
            // The copy is flagged for export only when it has a non-empty picture and no
            // serialized data of its own.
            schImage.needUpdateFromBmp = schImage.picture?.Height > 0 && schImage.picture.Width > 0 && !schImage.DataObject.DataExists();
        }

        /// <summary>
        /// Clears the picture first, so a missing file or a load error leaves no picture and the
        /// reason in errorText. Returns true only on success. ForceCornerPosition runs in every
        /// case and returns at once when there is no picture.
        /// </summary>
        private bool LoadImage(bool displayError)
        {
            bool result = false;
            this.FreeAndNilBitmap();
            string str = this.FullPath();
            if (!File.Exists(str))
            {
                this.errorText = "Cannot open file " + str;
            }
            else
            {
                try
                {
                    this.LoadImageInternal(str);
                    this.errorText = string.Empty;
                    result = true;
                    this.needUpdateFromBmp = true;
                }
                catch (Exception ex)
                {
                    this.FreeAndNilBitmap();
                    this.errorText = ex.Message;
                    if (displayError)
                        DXP.Utils.ShowError(this.GetState_ErrorText(), "");
                }
            }

            this.ForceCornerPosition();
            return result;
        }

        /// <summary>
        /// The object is first rotated by the mirrored orientation, then the file is loaded, then
        /// the stored orientation is applied again. Both callers clear the picture beforehand, so
        /// the first RotateBy90 moves only geometry and orientation, while the second also rotates
        /// the newly loaded picture.
        /// </summary>
        private void LoadImageInternal(string imagePath)
        {
            TLocation state_CenterLocation = this.GetState_CenterLocation();
            TRotationBy90 rotation = this.DataObject.GetOrientation();
            this.RotateBy90(state_CenterLocation, rotation.Mirror());
            // The extension is compared in lower case. A path with no extension gives null and
            // falls to the default loader.
            switch (Path.GetExtension(imagePath)?.ToLowerInvariant())
            {
                case ".svg":
                    this.LoadSvg(imagePath);
                    break;
                case ".emf":
                case ".wmf":
                    this.LoadMetadataFile(imagePath);
                    break;
                default:
                    this.LoadDefault(imagePath);
                    break;
            }
            this.RotateBy90(state_CenterLocation, rotation);
        }

        private void LoadDefault(string imagePath)
        {
            this.svg = (SvgDocument) null;
            this.emfRawData = (byte[]) null;
            this.picture = Image.FromFile(imagePath);
        }

        /// <summary>
        /// The picture is the SVG rendered at its own size; it supplies size, hash and export
        /// pixels while drawing uses the vector document.
        /// </summary>
        private void LoadSvg(string imagePath)
        {
            this.svg = SvgDocument.Open(imagePath);
            this.emfRawData = (byte[]) null;
            this.picture = this.svg.Draw();
        }

        /// <summary>
        /// Both the raw bytes and a decoded Image are kept: the bytes for export and the Image for
        /// drawing and sizing.
        /// </summary>
        private void LoadMetadataFile(string imagePath)
        {
            this.svg = (SvgDocument) null;
            this.emfRawData = File.ReadAllBytes(imagePath);
            this.picture = Image.FromFile(imagePath);
        }

        /// <summary>
        /// The picture is rotated in place, so calls add up. GDI+ RotateFlip turns clockwise, so
        /// eRotate90 maps to Rotate270FlipNone and eRotate270 to Rotate90FlipNone. eRotate0 leaves
        /// the picture as it is. On failure an error is shown and the picture is left unchanged.
        /// </summary>
        private void RotateImageBy90(TRotationBy90 rotation)
        {
            if (this.picture == null)
                return;
            try
            {
                switch (rotation)
                {
                    case TRotationBy90.eRotate90:
                        this.picture.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case TRotationBy90.eRotate180:
                        this.picture.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case TRotationBy90.eRotate270:
                        this.picture.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                }
            }
            catch
            {
                DXP.Utils.ShowError("Can not rotate image with " + this.picture.RawFormat.ImageFormatToMime() +
                                    " format", "");
            }
        }

        /// <summary>
        /// A name equal ignoring case does nothing. An embedded image keeps its picture and only
        /// the name is stored. Otherwise the file is loaded with no error dialog.
        /// </summary>
        public void SetState_FileName(string value)
        {
            if (string.Equals(this.DataObject.GetFileName(), value, StringComparison.OrdinalIgnoreCase))
                return;
            this.DataObject.SetFileName(value);
            if (this.DataObject.GetEmbedImage())
                return;
            this.LoadImage(false);
        }

        /// <summary>
        /// Switching embedding on keeps the current picture. Switching it off reloads the picture
        /// from the stored file name.
        /// </summary>
        public void SetState_EmbedImage(bool value)
        {
            if (this.DataObject.GetEmbedImage() == value)
                return;
            this.DataObject.SetEmbedImage(value);
            if (this.DataObject.GetEmbedImage())
                return;
            this.LoadImage(false);
        }

        /// <summary>
        /// Re-fits the corner to the picture's proportions once the new flag is stored.
        /// </summary>
        public void SetState_KeepAspect(bool value)
        {
            this.DataObject.SetKeepAspect(value);
            this.ForceCornerPosition();
        }

        /// <summary>
        /// The in-memory picture is rotated by the newly stored orientation value.
        /// </summary>
        public void SetState_Orientation(TRotationBy90 value)
        {
            this.DataObject.SetOrientation(value);
            this.RotateImageBy90(this.DataObject.GetOrientation());
        }

        public string GetState_FileName() => this.DataObject.GetFileName();

        public bool GetState_EmbedImage() => this.DataObject.GetEmbedImage();

        public bool GetState_KeepAspect() => this.DataObject.GetKeepAspect();

        /// <summary>
        /// Makes a Bitmap copy of the picture and returns its new GDI HBITMAP handle narrowed to 32
        /// bits through int.
        /// </summary>
        public uint GetState_Picture()
        {
            Bitmap bitmap = new Bitmap(this.picture);
            return (uint)(int) bitmap.GetHbitmap();
        }

        /// <summary>
        /// A zero handle leaves the object with no picture. Otherwise the picture is copied from
        /// the handle and flagged for export.
        /// </summary>
        private void SetBitmap(IntPtr bitmap)
        {
            this.FreeAndNilBitmap();
            if (!(bitmap != IntPtr.Zero))
                return;
            this.picture = Image.FromHbitmap(bitmap);
            this.needUpdateFromBmp = true;
        }

        public void SetState_Picture(uint bitmap) => this.SetBitmap((IntPtr) bitmap);

        public string GetState_ErrorText() => this.errorText;

        public TRotationBy90 GetState_Orientation() => this.DataObject.GetOrientation();

        /// <summary>
        /// The helper is given the current name, or an empty string. A null or empty result returns
        /// false and changes nothing. The name is set directly rather than through
        /// SetState_FileName, so the file loads even when embedding is on, and any error is shown.
        /// </summary>
        public bool InsertPicture()
        {
            string fileName = SchDataModel.Instance.Helper.Image_InsertPicture(this.DataObject.GetFileName() ?? string.Empty);
            if (string.IsNullOrEmpty(fileName))
                return false;
            this.DataObject.SetFileName(fileName);
            return this.LoadImage(true);
        }

        /// <summary>
        /// Sets needUpdateFromBmp, so an export after clearing removes the stale serialized data.
        /// </summary>
        public void FreeAndNilBitmap()
        {
            this.svg = (SvgDocument) null;
            this.emfRawData = (byte[]) null;
            this.picture?.Dispose();
            this.picture = (Image) null;
            this.needUpdateFromBmp = true;
        }

        /// <summary>
        /// The 1x1 placeholder is small enough that SetState_xSizeySize still reloads from file.
        /// </summary>
        public void CreateNewBitmap()
        {
            this.FreeAndNilBitmap();
            this.picture = (Image) new Bitmap(1, 1);
            this.needUpdateFromBmp = true;
        }

        /// <summary>
        /// Only acts when KeepAspect is on and a picture exists. A 400x200 pixel picture in a
        /// 1000x1000 box gives ratios 0.4 and 0.2. The larger, 0.4, scales the size to 1000x500. If
        /// any dimension is zero the box keeps its absolute size and is only re-anchored.
        /// </summary>
        public void ForceCornerPosition()
        {
            if (!this.DataObject.GetKeepAspect() || this.picture == null)
                return;
            TCoordRect ownBoundingRectangle = this.GetState_OwnBoundingRectangle();
            int num1 = Math.Abs(ownBoundingRectangle.Width());
            int num2 = Math.Abs(ownBoundingRectangle.Height());
            if (this.picture.Width > 0 && this.picture.Height > 0 && num1 > 0 && num2 > 0)
            {
                // The larger pixel-per-unit ratio picks the axis that limits the fit.
                double num3 = Math.Max((double) this.picture.Width / num1, (double) this.picture.Height / num2);
                num1 = (int) (this.picture.Width / num3);
                num2 = (int) (this.picture.Height / num3);
            }

            // Once ConvertToPositiveSlope has reordered the corners, Left and Bottom give the
            // anchor, and the corner is placed at the anchor plus the fitted size.
            GeometryUtils.ConvertToPositiveSlope(ref ownBoundingRectangle.Location1, ref ownBoundingRectangle.Location2);
            TLocation location = new TLocation()
            {
                X = ownBoundingRectangle.Left,
                Y = ownBoundingRectangle.Bottom
            };
            this.SetState_Location(location);
            location.X += num1;
            location.Y += num2;
            this.SetState_Corner(location);
        }

        /// <summary>
        /// Reloads only when there is no picture or it is at most 1x1, such as the CreateNewBitmap
        /// placeholder.
        /// </summary>
        public override void SetState_xSizeySize()
        {
            if (this.picture != null && (this.picture.Width > 1 || this.picture.Height > 1))
                return;
            this.LoadImage(false);
        }

        public void CopyPicture(uint bitmap) => this.SetBitmap((IntPtr) bitmap);

        /// <summary>
        /// Unlike LoadImage, the path is used as given, errorText changes only on failure, and the
        /// corner is not re-fitted.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            this.FreeAndNilBitmap();
            try
            {
                this.LoadImageInternal(fileName);
            }
            catch (Exception ex)
            {
                this.FreeAndNilBitmap();
                this.errorText = ex.Message;
            }
        }

        /// <summary>
        /// The file named by the previous value is deleted before the new name is stored.
        /// File.Exists returns false for null or empty, so a first call deletes nothing.
        /// </summary>
        public void SetState_TempFileName(string value)
        {
            if (File.Exists(this.tempFileName))
                File.Delete(this.tempFileName);
            this.tempFileName = value;
        }

        /// <summary>
        /// Falls back to the stored file name while no temp name is set.
        /// </summary>
        public string GetState_TempFileName() =>
            !string.IsNullOrEmpty(this.tempFileName) ? this.tempFileName : this.GetState_FileName();

        public override string GetState_Text() => this.DataObject.GetFileName();

        public override string GetState_IdentifierString() => this.DataObject.GetFileName();

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            // Resets the temp name without deleting any file it named.
            this.tempFileName = string.Empty;
        }

        /// <summary>
        /// One SvgRotate on the document root is reused, and it is added on first draw. The angle
        /// is 360 minus 90 times the orientation's integer value, so a value of 1 gives 270 and
        /// eRotate0 gives 0. The rotation is centred on the target rectangle. The root's position
        /// and size are set to the target so the drawing scales into it, which changes the stored
        /// document.
        /// </summary>
        private void DrawSvg(Graphics g, int x, int y, int width, int height)
        {
            if (!(((SvgElement) this.svg).Transforms.FirstOrDefault(t => t is SvgRotate) is SvgRotate svgRotate))
            {
                svgRotate = new SvgRotate(0.0f);
                ((SvgElement) this.svg).Transforms.Add((SvgTransform) svgRotate);
            }

            if (this.DataObject.GetOrientation() == TRotationBy90.eRotate0)
                svgRotate.Angle = 0.0f;
            else
                svgRotate.Angle = (float) (360 - 90 * (int) this.DataObject.GetOrientation());
            svgRotate.CenterX = (float) width / 2f + x;
            svgRotate.CenterY = (float) height / 2f + y;
            ((SvgFragment) this.svg).X = (SvgUnit) (float) x;
            ((SvgFragment) this.svg).Y = (SvgUnit) (float) y;
            ((SvgFragment) this.svg).Width = (SvgUnit) (float) width;
            ((SvgFragment) this.svg).Height = (SvgUnit) (float) height;
            this.svg.Draw(g);
        }

        /// <summary>
        /// A zero width or height draws nothing. In standard mode SVG is drawn as vectors and the
        /// picture is scaled with nearest-neighbour sampling. Other modes go through the
        /// colour-matrix path.
        /// </summary>
        public void DrawToHDC(IntPtr handle, int x, int y, int width, int height,
            TPaintColorMode colorMode)
        {
            if (width == 0 || height == 0)
                return;
            if (colorMode == TPaintColorMode.ePaintColorMode_Standard)
            {
                if (this.svg != null)
                {
                    using (Graphics g = Graphics.FromHdc(handle))
                        this.DrawSvg(g, x, y, width, height);
                }
                else
                {
                    Rectangle destRect = new Rectangle(x, y, width, height);
                    using (Graphics graphics = Graphics.FromHdc(handle))
                    {
                        graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        graphics.DrawImage(this.picture, destRect);
                    }
                }
            }
            else
                this.DrawToMetafileHDC(handle, x, y, width, height, colorMode);
        }

        /// <summary>
        /// Reports 0 by 0 when there is no picture.
        /// </summary>
        public void GetImageOriginalSize(ref int width, ref int height)
        {
            if (this.picture == null)
            {
                width = 0;
                height = 0;
            }
            else
            {
                width = this.picture.Width;
                height = this.picture.Height;
            }
        }

        /// <summary>
        /// SVG is first rasterised into a bitmap of the target size so the colour matrix can apply.
        /// Monochrome sets each output channel to 0.33R + 0.59G + 0.11B, so pure red becomes grey
        /// at 0.33. Highlight sets each channel to 1.5(R + G + B), so pure red becomes 1.5 per
        /// channel and is clamped to white. Any other mode uses the identity matrix.
        /// </summary>
        public void DrawToMetafileHDC(
            IntPtr handle,
            int x,
            int y,
            int width,
            int height,
            TPaintColorMode colorMode)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            using (Graphics gr = Graphics.FromHdc(handle))
            {
                using (ImageAttributes imageAttr = new ImageAttributes())
                {
                    ColorMatrix colorMatrix;
                    switch (colorMode)
                    {
                        case TPaintColorMode.ePaintColorMode_Monochrome:
                            colorMatrix = new ColorMatrix(new float[][]
                            {
                                new float[] {0.33f, 0.33f, 0.33f, 0, 0},
                                new float[] {0.59f, 0.59f, 0.59f, 0, 0},
                                new float[] {0.11f, 0.11f, 0.11f, 0, 0},
                                new float[] {0, 0, 0, 1, 0},
                                new float[] {0, 0, 0, 0, 1}
                            });
                            break;
                        case TPaintColorMode.ePaintColorMode_Highlight:
                            colorMatrix = new ColorMatrix(new float[][]
                            {
                                new float[] {1.5f, 1.5f, 1.5f, 0, 0},
                                new float[] {1.5f, 1.5f, 1.5f, 0, 0},
                                new float[] {1.5f, 1.5f, 1.5f, 0, 0},
                                new float[] {0, 0, 0, 1, 0},
                                new float[] {0, 0, 0, 0, 1}
                            });
                            break;
                        default:
                            colorMatrix = new ColorMatrix(new float[][]
                            {
                                new float[] {1, 0, 0, 0, 0},
                                new float[] {0, 1, 0, 0, 0},
                                new float[] {0, 0, 1, 0, 0},
                                new float[] {0, 0, 0, 1, 0},
                                new float[] {0, 0, 0, 0, 1}
                            });
                            break;
                    }

                    imageAttr.SetColorMatrix(colorMatrix);
                    if (this.svg != null)
                    {
                        using (Bitmap image = new Bitmap(width, height))
                        {
                            using (Graphics g = Graphics.FromImage((Image) image))
                                this.DrawSvg(g, 0, 0, image.Width, image.Height);

                            gr.DrawImage((Image) image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                                imageAttr);
                        }
                    }
                    else
                        gr.DrawImage(this.picture, rect, 0, 0, this.picture.Width, this.picture.Height,
                            GraphicsUnit.Pixel, imageAttr);
                }
            }
        }

        /// <summary>
        /// eRotate0 returns before anything changes. Otherwise the geometry turns, the picture
        /// rotates if present, and the stored orientation advances through RotateLeft.
        /// </summary>
        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            if (rotateBy == TRotationBy90.eRotate0)
                return;
            base.RotateBy90(centerLocation, rotateBy);
            if (this.picture != null)
                this.RotateImageBy90(rotateBy);
            TRotationBy90 orientation = this.DataObject.GetOrientation();
            this.DataObject.SetOrientation(orientation.RotateLeft(rotateBy));
        }

        /// <summary>
        /// Returns the name unchanged when FileHelper rejects it. Otherwise each step below runs
        /// only while the current candidate does not exist: the generic system parameter's folder,
        /// where "*" means ".\", first as given and then combined with the document path; then the
        /// document path; then the project path; then the bare file name in three special folders.
        /// If nothing is found the stored name is returned.
        /// </summary>
        public string FullPath()
        {
            string str = this.DataObject.GetFileName() ?? string.Empty;
            if (!FileHelper.IsValidPath(str, false))
                return str;
            if (!File.Exists(str))
            {
                ISchParameter schParameter = this.GetOwnerDocumentExt()
                    ?.GetState_ParameterByName(RT_Workspace.Consts.cSystemParameterNames[TSystemParameterKind.eSystemParameterGeneric022]);
                if (schParameter != null && !string.IsNullOrEmpty(schParameter.GetState_Text()))
                {
                    string path1 = schParameter.GetState_Text();
                    if (path1 == "*")
                        path1 = ".\\";
                    string path2 = Path.Combine(path1, str);
                    if (File.Exists(path2))
                        str = path2;
                    else
                    {
                        string documentFullPath = this.GetOwnerDocumentFullPath();
                        if (!string.IsNullOrEmpty(documentFullPath))
                        {
                            string fullPath1 = Path.GetFullPath(documentFullPath);
                            string fullPath2 = Path.GetFullPath(Path.Combine(fullPath1, path1, str));
                            if (File.Exists(fullPath2))
                                str = fullPath2;
                        }
                    }
                }
            }

            if (!File.Exists(str))
            {
                string documentFullPath = this.GetOwnerDocumentFullPath();
                if (!string.IsNullOrEmpty(documentFullPath))
                {
                    string fullPath1 = Path.GetFullPath(documentFullPath);
                    string fullPath2 = Path.GetFullPath(Path.Combine(fullPath1, str));
                    if (File.Exists(fullPath2))
                        str = fullPath2;
                }
            }

            if (!File.Exists(str))
            {
                string projectFullPath = this.GetOwnerProjectFullPath();
                if (!string.IsNullOrEmpty(projectFullPath))
                {
                    string fullPath1 = Path.GetFullPath(projectFullPath);
                    string fullPath2 = Path.GetFullPath(Path.Combine(fullPath1, str));
                    if (File.Exists(fullPath2))
                        str = fullPath2;
                }
            }

            if (!File.Exists(str))
            {
                string stringMelnotroSystem = ClientUtils.Instance.SpecialFolder_MelnotroSystem();
                string path = Path.Combine(stringMelnotroSystem, Path.GetFileName(str));
                if (File.Exists(path))
                    str = path;
            }

            if (!File.Exists(str))
            {
                string designTemplates = ClientUtils.Instance.SpecialFolder_DesignTemplates();
                string path = Path.Combine(designTemplates, Path.GetFileName(str));
                if (File.Exists(path))
                    str = path;
            }

            if (!File.Exists(str)) {
                string templates = ClientUtils.Instance.SpecialFolder_MelnotroSystemTemplates();
                string path = Path.Combine(templates, Path.GetFileName(str));
                if (File.Exists(path))
                    str = path;
            }

            return str;
        }

        /// <summary>
        /// Does nothing when no picture is loaded.
        /// </summary>
        public void SaveImageToFile(string fileName) => this.picture?.Save(fileName);

        /// <summary>
        /// Only Cylelor99Se files carry embedded picture data; loading it must not mark the picture
        /// for rebuilding.
        /// </summary>
        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            // The flag is cleared for every format, so a picture imported together with its data
            // is not re-serialized on the next export.
            this.needUpdateFromBmp = false;
            if (fileFormatVersion != TFileFormatVersion.eFileFormatVersion_Cylelor99Se || !this.DataObject.DataExists())
                return;
            // One call replaces the picture, SVG, EMF bytes and error text together.
            this.DataObject.GetData().ImportImage(out this.picture, out this.svg, out this.emfRawData,
                out this.errorText);
        }

        public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
        {
            // Nothing happens unless the picture changed. Stored data is cleared for every format,
            // but it is rebuilt only for Cylelor99Se with a picture present. The flag stays set,
            // so later exports rebuild the data again.
            if (!this.needUpdateFromBmp)
                return;
            this.DataObject.ClearData();
            if (fileFormatVersion != TFileFormatVersion.eFileFormatVersion_Cylelor99Se || this.picture == null)
                return;
            this.DataObject.SetData(
                ImageExportImportUtils.ExportImage(this.picture, this.svg, this.emfRawData));
        }
    }
}
