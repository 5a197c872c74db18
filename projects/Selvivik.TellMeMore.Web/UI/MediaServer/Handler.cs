/*
 * Serves media files and export downloads over HTTP. ProcessRequest first copies the recognised
 * query values into instance fields. It then either streams an exported file from a per-process
 * temp folder, or maps a medium id onto a folder and file name under the media root and streams
 * that file from disk or from compacted content. Both branches check with IsInsideFolder that the
 * built path stays under its root, and every failure after parsing ends as a logged "Can not find
 * medium" text reply. IsReusable is false, so the fields never carry values from one request to
 * the next.
 */
using System;
using System.Web;
using System.IO;
using System.Configuration;
using System.Xml.Serialization;
using System.Xml.Schema;
using Selvivik.TellMeMore.Types;
using System.Globalization;
using Selvivik.TellMeMore.Web.Common;
using System.Web.Services;
using Selvivik.Log;
using Selvivik.EditorialContent.Exploitation;

namespace Selvivik.TellMeMore.Web.UI.MediaServer
{
	/// <summary>
	/// Show Media.
	/// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Handler : IHttpHandler
    {
        #region Private Variables

        /// <summary>
        /// Quality level, formatted to two digits as the Q folder of the media path.
        /// </summary>
        private int _mediumQuality;
        /// <summary>
        /// Two-digit subtype inserted into the media file name.
        /// </summary>
        private int _mediumSubType;
        /// <summary>
        /// Upper-cased medium id; its fixed-position slices become the folder and file parts of the
        /// media path.
        /// </summary>
        private string _mediumId;
        private string _mediumExtension;
        private string _type;
        private string _filename;
        private string _processId;
        #endregion

        /// <summary>
        /// Handles a server request.
        /// </summary>
        /// <param name="context">The context.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "By design, must be in lower case")]
        public void ProcessRequest(HttpContext context)
        {
            int i;
            // Keys are compared upper-cased, so Quality and quality count as the same key, and
            // unlisted keys are ignored. A repeated key arrives as one comma-joined value, so
            // quality=1&quality=2 gives "1,2", which fails the integer parse.
            for (i = 0; i < context.Request.QueryString.Keys.Count; i++)
            {
                string key = context.Request.QueryString.GetKey(i).ToUpperInvariant();
                switch (key)
                {
                    case "QUALITY":
                        // A non-integer quality stops the request with a plain-text message before
                        // any file is touched.
                        if (!int.TryParse(context.Request.QueryString.Get(i).ToUpperInvariant(), out _mediumQuality))
                        {
                            context.Response.ContentType = "text/plain";
                            context.Response.Write("Unknown quality");
                            return;
                        }
                        break;
                    case "MEDIUMSUBTYPE":
                        if (!int.TryParse(context.Request.QueryString.Get(i).ToUpperInvariant(), out _mediumSubType))
                        {
                            context.Response.ContentType = "text/plain";
                            context.Response.Write("Unknown medium subtype");
                            return;
                        }
                        break;
                    case "ID":
                        _mediumId = context.Request.QueryString.Get(i).ToUpperInvariant();
                        break;
                    case "EXTENSION":
                        _mediumExtension = context.Request.QueryString.Get(i).ToUpperInvariant();
                        break;
                    case "TYPE":
                        _type = context.Request.QueryString.Get(i).ToUpperInvariant();
                        break;
                    case "FILENAME":
                        // The file name keeps its case because it names a file in the temp folder
                        // and is echoed in the download header.
                        _filename = context.Request.QueryString.Get(i);
                        break;
                    case "PROCESSID":
                        // The process folder is named by the id as the export wrote it (a lower-case Guid): its case
                        // counts where file names are case-sensitive.
                        _processId = context.Request.QueryString.Get(i);
                        break;
                    // The tile coordinates are read straight from the query string in the 1006
                    // branch, so they need no field.
                    case "ZOOM":
                    case "LAYER":
                    case "HORIZONTAL":
                    case "VERTICAL":
                        break;
                }
            }

            try
            {
                // Any type other than EXPORT, including none, takes the media branch.
                if (_type == "EXPORT")
                {
                    // Export files whose name ends in wav are sent as audio; everything else is
                    // sent as a cab archive.
                    if (_filename.EndsWith("wav", StringComparison.OrdinalIgnoreCase))
                    {
                        context.Response.ContentType = "audio/x-wav";
                    }
                    else
                    {
                        context.Response.ContentType = "application/x-cab-compressed";
                    }

                    context.Response.AddHeader("content-disposition", "attachment; filename=" + _filename);
                    string tempPath = Paths.TempPath(true);
                    // The file lives under the temp path, in a folder named after the process id.
                    string filePath = tempPath + _processId + "\\" + _filename;
                    if (!IsInsideFolder(tempPath, filePath))
                    {
                        throw new FileNotFoundException("File not found.", _filename);
                    }
                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(fileStream);
                    // The whole file is read into memory in one block and written to the response.
                    context.Response.BinaryWrite(reader.ReadBytes((int)fileStream.Length));
                    reader.Close();
                    fileStream.Close();
                }
                else
                {
                    // A missing extension is null and falls to the default case, as does any
                    // unlisted extension; both end with a plain-text reply.
                    switch (_mediumExtension)
                    {
                        case "MP3":
                            context.Response.ContentType = "audio/mpeg";
                            break;
                        case "SNF":
                            context.Response.ContentType = "audio/mpeg";
                            break;
                        case "SWF":
                            context.Response.ContentType = "application/x-shockwave-flash";
                            break;
                        case "JPG":
                            context.Response.ContentType = "image/jpeg";
                            break;
                        case "JPEG":
                            context.Response.ContentType = "image/jpeg";
                            break;
                        case "PNG":
                            context.Response.ContentType = "image/png";
                            break;
                        case "GIF":
                            context.Response.ContentType = "image/gif";
                            break;
                        case "PDF":
                            context.Response.ContentType = "application/pdf";
                            break;
                        case "RTF":
                            context.Response.ContentType = "application/rtf";
                            break;
						case "FLV":
							context.Response.ContentType = "video/x-flv";
							break;
                        default:
                            context.Response.ContentType = "text/plain";
                            context.Response.Write("Unknown medium extension");
                            return;
                    }

                    // Worked example: id 0112345610010200001234 splits into 01, 123456, 1001, 02
                    // and 00001234. An id shorter than 22 characters makes Substring throw, which
                    // the general catch turns into "Can not find medium".
                    string id1 = _mediumId.Substring(0, 2);
                    string id2 = _mediumId.Substring(2, 6);
                    string id3 = _mediumId.Substring(8, 4);
                    string id4 = _mediumId.Substring(12, 2);
                    string id5 = _mediumId.Substring(14, 8);
                    string path = Paths.Media(true);
                    if (!path.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                    {
                        path += "\\";
                    }
                    // The string parts are inserted unchanged, since the numeric formats only
                    // affect the int quality. With quality 3, the id above gives
                    // D01\C123456\MEDIA\R1001\02\Q03\.
                    path += String.Format(CultureInfo.InvariantCulture, @"D{0:00}\C{1:000000}\MEDIA\R{2:0000}\{3:00}\Q{4:00}\", id1, id2, id3, id4, _mediumQuality);
                    // Some id3 values add subfolders. 1001 adds the first six characters of id5
                    // (000012\ above), and 1002 adds the first four of id5, then everything after
                    // position 22 of the id.
                    if (id3 == "1001")
                    {
                        path += id5.Substring(0, 6) + "\\";
                    }
                    if (id3 == "1002")
                    {
                        path += id5.Substring(0, 4) + "\\";
                        path += _mediumId.Substring(22) + "\\";
                    }
                    if (id3 == "1006")
                    {
                        // For 1006, zoom tiles, the path is rebuilt from the media root without
                        // the id4 and quality folders. zoom=2, layer=3, vertical=12, horizontal=7
                        // and extension JPG give ...\00001234\Zoom2\03_12_07.jpg. A missing layer,
                        // vertical or horizontal value makes PadLeft throw, which ends in the
                        // general catch.
                        path = Paths.Media(true) + String.Format(CultureInfo.InvariantCulture, @"D{0:00}\C{1:000000}\MEDIA\R{2:0000}\", id1, id2, id3);
                        path += id5 + "\\" + "Zoom" + context.Request.QueryString["zoom"] + "\\";
                        path += context.Request.QueryString["layer"].PadLeft(2, '0') 
                                + "_" + context.Request.QueryString["vertical"].PadLeft(2, '0') + "_" 
                                + context.Request.QueryString["horizontal"].PadLeft(2, '0')
                                + "." + _mediumExtension.ToLowerInvariant();
                    }
                    else
                    {
                        // The file name joins all parts with the two-digit subtype: with subtype 5
                        // and extension MP3, the example id gives 011234561001020500001234.mp3.
                        path += String.Format(CultureInfo.InvariantCulture, @"{0:00}{1:000000}{2:0000}{3:00}{4:00}{5:00000000}", id1, id2, id3, id4, _mediumSubType, id5);
                        path += "." + _mediumExtension.ToLowerInvariant();
                    }

                    // Checked against the media root because the id and tile values come from the
                    // query string.
                    if (!IsInsideFolder(Paths.Media(true), path))
                    {
                        throw new FileNotFoundException("File not found.", path);
                    }

                    string accessMode = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
                    Stream stream = null;
                    // The SelvivikCompactedContent setting chooses the source. Unset or false
                    // reads the file from disk, and hybrid reads from disk when the file exists
                    // and from compacted content otherwise. Any other value always uses compacted
                    // content.
                    if (String.IsNullOrEmpty(accessMode) || accessMode.Equals("false", StringComparison.OrdinalIgnoreCase) ||
                        (accessMode.Equals("hybrid", StringComparison.OrdinalIgnoreCase) && File.Exists(path)))
                    {
                        stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    }
                    else
                    {
                        stream = CompactedContentAccess.Get(path);
                    }

                    BinaryReader reader = new BinaryReader(stream);
                    context.Response.BinaryWrite(reader.ReadBytes((int)stream.Length));
                    reader.Close();
                    stream.Close();
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // All three handlers log the exception and send the same text, so the client
                // cannot tell a missing folder from a missing file or any other failure.
                LogDAFactory.Current.Error(ex, true);
                context.Response.ContentType = "text/plain";
                context.Response.Write("Can not find medium");
            }
            catch (FileNotFoundException ex)
            {
                LogDAFactory.Current.Error(ex, true);
                context.Response.ContentType = "text/plain";
                context.Response.Write("Can not find medium");
            }
            catch (Exception ex)
            {
                LogDAFactory.Current.Error(ex, true);
                context.Response.ContentType = "text/plain";
                context.Response.Write("Can not find medium");
            }
        }

        /// <summary>
        /// Determines whether a path resolves to a location inside the given base folder.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty base resolves to the current directory. A separator is appended so that a
            // sibling such as C:\media2 does not pass as inside C:\media. GetFullPath resolves ..
            // segments before the prefix test, so C:\media\..\x lands outside and the method
            // returns false. The comparison ignores case.
            string fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"></see> instance.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"></see> instance is reusable; otherwise, false.</returns>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
