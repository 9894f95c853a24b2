/*
 * Exposes one stackup document to COM clients. The constructor creates an empty stackup document.
 * The load methods fill it from a file or from a PCB board, and the save methods write it to a
 * file or a string. ApplyToPcb writes it into a board, and ShowDialog opens a modal editor over
 * it. Each load goes through the same DocumentEditor, and it loads data as a template instead when
 * the document is backed by a PCB data provider. Read-only state reaches SDK callers through SDK
 * adapters that an AdapterFactory finds in this assembly.
 */
using System;
using Melnotro.LayerStackManager.Module.Component;
using Melnotro.LayerStackManager.Module.PcbIntegration;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using Melnotro.LayerStackManager.Module.Views;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Converters;
using Melnotro.ImpedanceCalculator;
using Rt_LayerStackCore;
using Rt_LayerStackManager.Interfaces;
using PCB;
using RTCoreFoundation_dotnet;
using RT_PCB;
using Melnotro.Infrastructure.Wpf.Extensions;
using PCBInterfaces;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Infrastructure.Adapters;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.Editors;
using System.Linq;
using Melnotro.LayerStackManager.Module.Mappings;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class LayerStackDocument : ILayerStackDocument
    {
        /// <summary>
        /// Both components are stored first because LsmComponent reads through LsmModuleComponent,
        /// so the document can only be created after the assignment above.
        /// </summary>
        public LayerStackDocument(LayerStackManagerModuleComponent lsmModuleComponent, PcbLayerStackProviderManager layerStackProvider)
        {
            this.LsmModuleComponent = lsmModuleComponent;
            this.LayerStackProvider = layerStackProvider;
            // The as-cast gives null when the created document does not implement
            // IStackupDocumentInternal.
            this.Document = this.LsmComponent.CreateNewStackupDocument() as IStackupDocumentInternal;

            // Scan for adapters in this assembly
            this.AdapterFactory = new AdapterFactory(new SdkAdapterResolver());
        }

        private PcbLayerStackProviderManager LayerStackProvider { get; }
        private LayerStackManagerModuleComponent LsmModuleComponent { get; }
        /// <summary>
        /// Computed on every read, so it follows whatever LsmComponent the module component holds
        /// at that moment.
        /// </summary>
        private ILayerStackManagerComponent LsmComponent => LsmModuleComponent.LsmComponent;
        private ILayerStackManagerDxpModule DxpModule => LsmModuleComponent.DxpModule;
        private IAdapterFactory AdapterFactory { get; }

        private IStackupDocumentInternal document;
        /// <summary>
        /// Owns the current document: assigning a different instance disposes the old one first.
        /// Assigning the same instance does nothing, so a live document is never disposed under
        /// itself.
        /// </summary>
        private IStackupDocumentInternal Document
        {
            get { return this.document; }
            set
            {
                if (this.document == value)
                    return;
                this.document?.Dispose();

                this.document = value;
            }
        }

        /// <summary>
        /// Deserializes the file with the component's serializer and loads the result into the
        /// existing document, so the document instance and its data provider stay in place.
        /// </summary>
        public void LoadFromFile([In, MarshalAs(UnmanagedType.BStr)] string argPath, [In] TLayerStackDocumentFormat argFormat)
        {
            var data = this.LsmComponent.GetDocumentDataSerializer().Deserialize(argPath, out var format);

            if ((this.Document.DocumentDataProvider as PcbStackupDataProvider) != null)
            {
                // Load as template so the hosting document keeps its own data source.
                this.Document.DocumentEditor.LoadDocumentTemplate(data);
            }
            else
            {
                // With any other provider, or none, the file's data replaces the document's data
                // outright.
                this.Document.DocumentEditor.LoadDocumentData(data);
            }
        }

        /// <summary>
        /// Looks up the board by path through the global PCB server and throws when either the
        /// server or the board is missing. The board's stackup is then read through an integration
        /// services provider and loaded like a file.
        /// </summary>
        public void LoadFromPcb([MarshalAs(UnmanagedType.BStr)] string argBoardPath)
        {
            var server = PCB.GlobalVars.PCBServer;
            if (server == null)
                throw new Exception("PCB server is not available");
            var board = server.GetPCBBoardByPath(argBoardPath) as IPCB_Board4;
            if (board == null)
                throw new Exception("Board not found");

            // This provider is only a reader here: only its DocumentData is used, and it is not
            // attached to this.Document.
            var documentServices = new PcbStackupIntegrationServicesProvider(this.LsmComponent, this.LayerStackProvider, board, argBoardPath);

            if ((this.Document.DocumentDataProvider as PcbStackupDataProvider) != null)
            {
                // Load as template so the hosting document keeps its own data source.
                this.Document.DocumentEditor.LoadDocumentTemplate(documentServices.DataProvider.DocumentData);
            }
            else
            {
                this.Document.DocumentEditor.LoadDocumentData(documentServices.DataProvider.DocumentData);
            }
        }

        public void LoadFromVault([In] Guid argVaultGuid, [In] Guid argRevisionGuid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// lsdfXml selects StackupDocumentFormats.XmlDefault. Every other enum value falls to
        /// StackupDocumentFormats.Default.
        /// </summary>
        public void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string argPath, [In] TLayerStackDocumentFormat argFormat)
        {
            var serializer = this.LsmComponent.GetDocumentDataSerializer();
            StackupDocumentFormat format;
            if (argFormat == TLayerStackDocumentFormat.lsdfXml)
            {
                format = StackupDocumentFormats.XmlDefault;
            }
            else
            {
                format = StackupDocumentFormats.Default;
            }
            serializer.Serialize(argPath, this.Document, format);
        }

        public void SaveToVault([In] Guid argVaultGuid, [In] Guid argFolderGuid, [In] Guid argItemGuid, [In] Guid argRevisionGuid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the same format mapping as SaveToFile, but serializes into memory and returns the
        /// bytes decoded as UTF-8.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string SerializeToString([In] TLayerStackDocumentFormat argFormat)
        {
            var serializer = this.LsmComponent.GetDocumentDataSerializer();
            StackupDocumentFormat format;
            if (argFormat == TLayerStackDocumentFormat.lsdfXml)
            {
                format = StackupDocumentFormats.XmlDefault;
            }
            else
            {
                format = StackupDocumentFormats.Default;
            }

            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, this.Document, format);
                // ToArray copies the whole written buffer whatever the stream position is, so no
                // rewind is needed before decoding.
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Throws as LoadFromPcb does when the server or board is missing. If this document is
        /// already backed by that same board, saving writes straight into it. Otherwise a second
        /// document is built over the board's services, this document is loaded into it as a
        /// template, and that second document is saved.
        /// </summary>
        public void ApplyToPcb([MarshalAs(UnmanagedType.BStr)] string argBoardPath)
        {
            var server = PCB.GlobalVars.PCBServer;
            if (server == null)
                throw new Exception("PCB server is not available");
            var board = server.GetPCBBoardByPath(argBoardPath) as IPCB_Board4;
            if (board == null)
                throw new Exception("Board not found");

            // When the provider is not a PcbStackupDataProvider, the null-conditional yields null.
            // That can never equal the non-null board, so the method falls through to the second
            // path.
            if ((this.Document.DocumentDataProvider as PcbStackupDataProvider)?.PcbBoard == board)
            {
                // Hosted in PCB
                this.Document.Save();
                return;
            }

            // Create LSM for PcbBoard and apply.
            var documentServices = new PcbStackupIntegrationServicesProvider(this.LsmComponent, this.LayerStackProvider, board, argBoardPath);
            // The new document carries the board's data provider, so its Save targets the board
            // rather than this document's source.
            var lsmApply = this.LsmModuleComponent.LsmComponent.CreateStackupDocument(documentServices) as IStackupDocumentInternal;
            lsmApply.DocumentEditor.LoadDocumentTemplate(this.Document);
            lsmApply.Save();
        }

        /// <summary>
        /// Blocks until the window closes. While it is open, the dialog field holds it so that
        /// CloseDialog can close it, and it is cleared again once ShowDialog returns. The window is
        /// owned by the host's main window handle.
        /// </summary>
        public void ShowDialog()
        {
            this.dialog = new LsmPcbDialogWindow(this.Document);
            this.dialog.SetOwnerWindow(this.LsmModuleComponent.DxpModule.Client.GetRealMainWindowHandle());
            this.dialog.ShowDialog();
            this.dialog = null;
        }

        /// <summary>
        /// Does nothing when no dialog is open, and it is safe to call repeatedly.
        /// </summary>
        public void CloseDialog()
        {
            this.dialog?.Close();
            this.dialog = null;
        }

        private LsmPcbDialogWindow dialog;

        /// <summary>
        /// Finds the transmission line by the composite id of profile, layer and stack. Returns
        /// null when the line is missing or the converter yields no DrawingImage. Otherwise the
        /// image is rendered off-screen and returned as a Base64-encoded PNG.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetTransmissionLineImageBase64([In] Guid argProfileGuid, [In] Guid argLayerGuid, [In] Guid argStackGuid, int argWidth, int argHeight)
        {
            string base64 = null;
            var id = new TransmissionLineId(argProfileGuid, argLayerGuid, argStackGuid);
            if (this.Document.Stackup.TransmissionLines.TryGetByKey(id, out var tl))
            {
                var converter = new TLImageConverter();
                if (converter.Convert(tl.TLConfig, typeof(object), null, null) is DrawingImage drawingImage)
                {
                    // Render via visual
                    var dvImage = new Image { Source = drawingImage, Width = argWidth, Height = argHeight, Stretch = Stretch.Uniform };
                    // The Image is not in any visual tree, so Arrange gives it a layout size
                    // within the requested rectangle before rendering. Stretch.Uniform keeps the
                    // drawing's aspect ratio inside that box.
                    dvImage.Arrange(new Rect(0, 0, argWidth, argHeight));

                    // At 96 DPI one device-independent unit is one pixel, so a 200 by 100 request
                    // yields a 200 by 100 pixel PNG.
                    var bmp = new RenderTargetBitmap(argWidth, argHeight, 96, 96, PixelFormats.Pbgra32);
                    bmp.Render(dvImage);
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    using (var memo = new MemoryStream())
                    {
                        encoder.Save(memo);
                        base64 = Convert.ToBase64String(memo.ToArray());
                    }
                }
            }
            return base64;
        }

        /// <summary>
        /// Wraps the live stackup in its SDK adapter with no resolution context. Collections
        /// reached from it are adapted through the same factory.
        /// </summary>
        public ILsmSdkStackup GetState_Stackup()
        {
            return AdapterFactory.ExportObject<IStackup, ILsmSdkStackup>(this.Document.Stackup, null);
        }

        /// <summary>
        /// Returns without doing anything when the document has no services. Otherwise it
        /// recalculates transmission lines inside a Standard editor scope. Complete commits the
        /// scope; an exception from the calculator leaves the using block before Complete is
        /// called.
        /// </summary>
        public void ComputeImpedance()
        {
            if (this.Document.DocumentServices == null)
                return;

            var calculator = new TransmissionLineCalculator(this.Document);
            using (var scope = this.Document.BeginEditorScope(TransmissionCalculationType.Standard))
            {
                calculator.PostProcessDataChanges(scope);
                scope.Complete();
            }
        }
    }

    // Use adapter resolver for collections and SDK objects
    internal class SdkAdapterResolver : DefaultAdapterResolver
    {
        /// <summary>
        /// The resolver used by LayerStackDocument's AdapterFactory.
        /// </summary>
        public SdkAdapterResolver()
            : base()
        {
            // Registers every adapter declared in the assembly that contains this class, which is
            // where the Adapter-attributed SDK export classes live.
            this.RegisterAdapters(System.Reflection.Assembly.GetExecutingAssembly());
        }
    }
}
