/*
 * Prints the current layout by rendering it to a PNG in a memory stream and drawing that image,
 * scaled to fit, onto the page. The stream field is shared between the print or preview method
 * that fills it and the PrintPage handler that decodes it, so it is only valid inside those
 * methods' using blocks. Preview renders first and shows a preview dialog. Its print button is
 * redirected to the normal print dialog, which prints from the image already rendered.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.Scope, LifetimeScope.InstancePerMatchingLifetimeScope)]
    internal class PrintService
    {
        private readonly ILayoutForm m_layoutForm;
        private readonly IRenderer m_renderer;
        private MemoryStream m_printStream;

        public PrintService(IRenderer renderer,
                            ILayoutForm layoutForm)
        {
            m_layoutForm = layoutForm;
            m_renderer = renderer;
        }

        public async Task PrintAsync()
        {
            // The export is started but not awaited, so rendering overlaps with the user choosing
            // a printer; the dialog awaits it only after OK.
            using (m_printStream = new MemoryStream())
            {
                Task renderTask = m_renderer.ExportImageAsync(m_printStream, true, ".png");
                await ShowPrintDialogAsync(renderTask);
            }
        }

        public async Task PrintPreviewAsync()
        {
            using (m_printStream = new MemoryStream())
            {
                await m_renderer.ExportImageAsync(m_printStream, true, ".png");
                using (PrintDocument printDocument = CreatePrintDocument())
                {
                    // The preview dialog's own print button raises BeginPrint with a non-preview
                    // controller. The handler cancels that print and opens the print dialog
                    // instead, passing a completed task because the image already exists.
                    PrintEventHandler beginPrintHandler = async (sender, e) =>
                                                          {
                                                              if (printDocument.PrintController.IsPreview == false)
                                                              {
                                                                  e.Cancel = true;
                                                                  await ShowPrintDialogAsync(Task.CompletedTask);
                                                              }
                                                          };

                    printDocument.PrintPage += PrintDocument_PrintPage;
                    printDocument.BeginPrint += beginPrintHandler;

                    using (var form = new PrintPreviewDialog())
                    {
                        form.Icon = Properties.Resources.IconPrint;
                        form.Document = printDocument;
                        form.ShowDialog(m_layoutForm);
                        // Handlers are detached after the dialog closes and before the document
                        // and stream are disposed.
                        printDocument.BeginPrint -= beginPrintHandler;
                        printDocument.PrintPage -= PrintDocument_PrintPage;
                    }
                }
            }
        }

        private PrintDocument CreatePrintDocument()
        {
            var printDocument = new PrintDocument();
            // Landscape is chosen when the render control is wider than it is tall.
            printDocument.DefaultPageSettings.Landscape = m_layoutForm.RenderControl.Width > m_layoutForm.RenderControl.Height;
            return printDocument;
        }

        private async Task ShowPrintDialogAsync(Task task)
        {
            using (var printDialog = new PrintDialog())
            {
                printDialog.UseEXDialog = true;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    // Waits for the PNG export to finish before printing reads the stream.
                    await task;
                    using (PrintDocument printDocument = CreatePrintDocument())
                    {
                        printDocument.PrinterSettings = printDialog.PrinterSettings;
                        printDocument.PrintPage += PrintDocument_PrintPage;
                        printDocument.Print();
                        printDocument.PrintPage -= PrintDocument_PrintPage;
                    }
                }
            }
        }

        /// <summary>
        /// Called during creation of preview and also during actual printing.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The image is decoded again from the shared stream for every page event, in both
            // preview and printing.
            using (Image image = Image.FromStream(m_printStream))
            {
                Rectangle imageBounds = FitImageBoundsToPageBounds(image, e.PageSettings.Bounds);
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(image, imageBounds);
            }            
        }

        /// <summary>
        /// Gets a bounds within another bounds that preserves the aspect ratio of the image bounds.
        /// </summary>
        private static Rectangle FitImageBoundsToPageBounds(Image image, Rectangle pageBounds)
        {
            RectangleF pageRectangle = new RectangleF(0, 0, pageBounds.Width, pageBounds.Height);
            RectangleF imageRectangle = new RectangleF(0, 0, image.Width, image.Height);

            // Uses the smaller of the two scale ratios, so the whole image fits. For example, a
            // 850 × 1100 page and a 1700 × 1000 image give ratios 0.5 and 1.1, so 0.5 is used and
            // the result is 850 × 500.
            float fitRatio = Math.Min(pageRectangle.Width / imageRectangle.Width, pageRectangle.Height / imageRectangle.Height);
            RectangleF scaledImageRectangle = imageRectangle;
            scaledImageRectangle.Height *= fitRatio;
            scaledImageRectangle.Width *= fitRatio;
            var size = new Size(Convert.ToInt32(scaledImageRectangle.Width), Convert.ToInt32(scaledImageRectangle.Height));
            // The rectangle starts at the graphics origin and ignores the page bounds' own X and
            // Y.
            return new Rectangle(Point.Empty, size);
        }
    }
}
