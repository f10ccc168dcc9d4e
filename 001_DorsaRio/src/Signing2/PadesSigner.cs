/*
 * Stamps text and image overlays onto a PDF before it is signed, and returns the changed document
 * as a new stream. ApplyAdditionsBeforeSignature loads the input and handles each overlay in turn.
 * It flips the overlay's vertical position against the target page's crop box height, then draws
 * either placeholder-expanded text or an image. Finally it adds the drawing to the background of
 * the first page, the last page or every page. Both public signing entry points pass their
 * arguments unchanged to the same Sign method.
 */
using System;
using System.IO;
using System.Linq;
using App.Localization;
using DevExpress.Drawing;
using DevExpress.Pdf;
using PdfPage = DevExpress.Pdf.PdfPage;
using Net.Pkcs11Interop.HighLevelAPI;
using CymeLor;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;

namespace Signing2
{
	internal partial class PadesSigner : ISignatureApplier
	{
		public IContent SignInParallel(IContent content, IObjectHandle signerHandle, ISession session, IMechanism mechanism, SignatureParameters parameters)
		{
			return this.Sign(content, signerHandle, session, mechanism, parameters);
		}

		public IContent SignInSerial(IContent content, IObjectHandle signerHandle, ISession session, IMechanism mechanism, SignatureParameters parameters)
		{
			return this.Sign(content, signerHandle, session, mechanism, parameters);
		}

		public void SaveSignedStream(Stream stream, SignatureParameters parameters, string path)
		{
		}

		private static Stream ApplyAdditionsBeforeSignature(Stream input, SignatureParameters parameters)
		{
			MemoryStream result;
			try
			{
				using (PdfDocumentProcessor pdfDocumentProcessor = new PdfDocumentProcessor())
				{
					pdfDocumentProcessor.LoadDocument(input);
					if (parameters.PAdESAdditionsBeforeSignature != null)
					{
						foreach (IPdfTextAndImage pdfTextAndImage in parameters.PAdESAdditionsBeforeSignature)
						{
							TextImageOverlay overlay = new TextImageOverlay(pdfTextAndImage);
							switch (overlay.AddTo)
							{
							case PdfPageNumber.FIRST_PAGE:
							case PdfPageNumber.ALL_PAGE:
								// Converts the offset into the page's bottom-up coordinates: with
								// a crop box height of 842 and LocationBottom 100 the text lands
								// at 742. ALL_PAGE uses the first page's height for every page, so
								// pages of different size share that value.
								overlay.LocationBottom = (float)pdfDocumentProcessor.Document.Pages.First<PdfPage>().CropBox.Height - overlay.LocationBottom;
								break;
							case PdfPageNumber.LAST_PAGE:
								overlay.LocationBottom = (float)pdfDocumentProcessor.Document.Pages.Last<PdfPage>().CropBox.Height - overlay.LocationBottom;
								break;
							default:
								overlay.LocationBottom = overlay.LocationBottom;
								break;
							}
							// Each overlay gets its own PdfGraphics, so its drawing is attached
							// only to the pages chosen for that overlay.
							using (PdfGraphics pdfGraphics = pdfDocumentProcessor.CreateGraphics())
							{
								// Text wins over an image. If both text and image bytes are empty,
								// an empty graphics object is still added to the page.
								if (!string.IsNullOrEmpty(overlay.Text))
								{
									string text = PadesSigner.ReplacePlaceholders(overlay.Text, parameters);
									// An empty font file name falls back to a looked-up default
									// font.
									using (DXFont font = new DXFont(string.IsNullOrEmpty(overlay.Fontfilename) ? LookupTable.GetCachedString932() : overlay.Fontfilename, overlay.FontSize))
									using (DXSolidBrush brush = new DXSolidBrush(System.Drawing.Color.FromArgb((int)(overlay.Opacity * 2.55), overlay.FontColorR, overlay.FontColorG, overlay.FontColorB)))
									{
										pdfGraphics.DrawString(text, font, brush, overlay.LocationLeft, overlay.LocationBottom);
									}
								}
								else
								{
									if (overlay.GetImageBytes() != null)
									{
										pdfGraphics.DrawImage(overlay.GetImageBytes(), new System.Drawing.RectangleF(overlay.LocationLeft, overlay.LocationBottom, overlay.ImageWidth, overlay.ImageHeight));
									}
								}
								// Any AddTo value other than LAST_PAGE or ALL_PAGE places the
								// drawing on the first page.
								switch (overlay.AddTo)
								{
								case PdfPageNumber.FIRST_PAGE:
									pdfGraphics.AddToPageBackground(pdfDocumentProcessor.Document.Pages.First<PdfPage>());
									break;
								case PdfPageNumber.LAST_PAGE:
									pdfGraphics.AddToPageBackground(pdfDocumentProcessor.Document.Pages.Last<PdfPage>());
									break;
								case PdfPageNumber.ALL_PAGE:
									foreach (PdfPage pdfPage in pdfDocumentProcessor.Document.Pages)
									{
										pdfGraphics.AddToPageBackground(pdfPage);
									}
									break;
								default:
									pdfGraphics.AddToPageBackground(pdfDocumentProcessor.Document.Pages.First<PdfPage>());
									break;
								}
							}
						}
					}
					MemoryStream memoryStream = new MemoryStream();
					pdfDocumentProcessor.SaveDocument(memoryStream);
					// Rewound so the caller reads the saved PDF from its start. The memory stream
					// outlives the disposed processor.
					memoryStream.Position = 0L;
					result = memoryStream;
				}
			}
			catch (Exception ex)
			{
				// Every failure, including load, draw and save, surfaces as one CymeLorException
				// that keeps the original message and inner exception.
				throw new CymeLorException(LookupTable.GetCachedString933(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex, null);
			}
			return result;
		}

		private static string ReplacePlaceholders(string text, SignatureParameters parameters)
		{
			// Each placeholder is swapped in a fixed order. The date uses the current culture's
			// short format. A missing location, contact, reason or title becomes the default text.
			// A null common name makes String.Replace remove that placeholder.
			text = text.Replace(LookupTable.GetCachedString934(), DateTime.Now.ToShortDateString()).Replace(LookupTable.GetCachedString935(), parameters.SigningCertificate?.SDNCommonName).Replace(LookupTable.GetCachedString936(), parameters.PAdESLocation ?? LookupTable.GetDefaultText()).Replace(LookupTable.GetCachedString937(), parameters.PAdESContact ?? LookupTable.GetDefaultText()).Replace(LookupTable.GetCachedString938(), parameters.PAdESReason ?? LookupTable.GetDefaultText()).Replace(LookupTable.GetCachedString939(), parameters.PAdESTitle ?? LookupTable.GetDefaultText());
			return text;
		}

		public PadesSigner()
		{
		}

		private SignatureParameters signatureParameters;
	}
}
