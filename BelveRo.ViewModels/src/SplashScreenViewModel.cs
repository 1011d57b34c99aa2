/*
 * Checks a remote list of flooring texture files once and brings the local product rows and image
 * files in line with it. CheckForTextureUpdates runs CallWebService a single time per instance.
 * Its completion handler parses the list, removes rows whose names are no longer listed, picks
 * entries newer than the stored rows, and starts one download per picked entry. HasUpdatedTextures
 * is the finish flag a caller can poll: it is cleared when the check starts, and set on a failed
 * or unreadable list, when nothing needs downloading, or once the started downloads have all
 * completed. CurrentDownloadIndex and TotalDownloadIndex feed DownloadMessage while downloads run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using BelveRo.DataAccess;
using BelveRo.Enums;
using BelveRo.Models;
using LandeRa.Unity.UIFramework.Core.Utilities.SimpleJSON;

namespace BelveRo.ViewModels
{
    public class SplashScreenViewModel : ViewModelBase
    {
        /// <summary>
        /// Keys read from each object of the returned JSON list; Filename must follow the
        /// Name-Type-Ordinal pattern parsed in CallWebService.
        /// </summary>
        private const string JSON_FILENAME = "Filename";
        private const string JSON_MODIFIED_DATE = "ModifiedDate";
        private const string WEB_SERVICE_URL = "http://flooring-service.example/api/assets/post";
        /// <summary>
        /// Download address format; {0} receives the texture file name with spaces replaced by
        /// ENCODED_SPACE.
        /// </summary>
        private const string WEB_SERVICE_GET_TEXTURE_URL = "http://flooring-service.example/Content/Assets/{0}";
        /// <summary>
        /// Fixed body sent by UploadStringAsync with the list request.
        /// </summary>
        private const string WEB_SERVICE_POST_DATA = "json";
        /// <summary>
        /// Filled with the completed and total download counts, for example (2/5).
        /// </summary>
        private const string DOWNLOAD_MESSAGE_FORMATTER = "Downloading New Flooring Textures... ({0}/{1})";
        private const string ENCODED_SPACE = "%20";
        private const string SPACE = " ";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _splashScreenTimer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasUpdatedTextures;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _currentDownloadIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _totalDownloadIndex;

        public SplashScreenViewModel()
        {
            // Only set here in this class, because the setter is private.
            this.SplashScreenTimer = 5000;
            // Lets the first CheckForTextureUpdates call start the web request.
            _checkedForUpdates = false;
        }

        public float SplashScreenTimer
        {
            get { return _splashScreenTimer; }
            private set { _splashScreenTimer = value; }
        }

        /// <summary>
        /// True once a check has finished, whether or not anything was downloaded; false before any
        /// check and from the start of a check until it ends.
        /// </summary>
        public bool HasUpdatedTextures
        {
            get { return _hasUpdatedTextures; }
            private set { _hasUpdatedTextures = value; }
        }

        /// <summary>
        /// Number of texture downloads that have completed, successful or not; reset to 0 when
        /// downloads start.
        /// </summary>
        public int CurrentDownloadIndex
        {
            get { return _currentDownloadIndex; }
            private set { _currentDownloadIndex = value; }
        }

        /// <summary>
        /// Number of texture downloads started by the check; 0 until then.
        /// </summary>
        public int TotalDownloadIndex
        {
            get { return _totalDownloadIndex; }
            private set { _totalDownloadIndex = value; }
        }

        public string DownloadMessage
        {
            get
            {
                // Empty once finished or before any counts are set. Otherwise 2 of 5 done ends the
                // text with (2/5). Right after downloads start it shows (0/5), because
                // TotalDownloadIndex is already set.
                if (HasUpdatedTextures || (TotalDownloadIndex == 0 && CurrentDownloadIndex == 0))
                    return string.Empty;
                else
                    return string.Format(DOWNLOAD_MESSAGE_FORMATTER, CurrentDownloadIndex, TotalDownloadIndex);
            }
        }

        /// <summary>
        /// Guards CheckForTextureUpdates so the list request runs at most once per instance, even
        /// when that request fails.
        /// </summary>
        private bool _checkedForUpdates;

        public void CheckForTextureUpdates()
        {
            // A repeated call returns here without touching HasUpdatedTextures, so the earlier
            // result stays.
            if (_checkedForUpdates)
                return;

            // Cleared before the request starts, so a caller polling the flag waits until the
            // completion handler sets it.
            HasUpdatedTextures = false;
            _checkedForUpdates = true;
            CallWebService();
        }

        private void CallWebService()
        {
            // Folder that downloaded textures are written to; the file path is this string and the
            // texture name joined with no separator added.
            string texturePath = LandeRa.Unity.UIFramework.Core.Base.DirectorBase.ImageDirectory;

            using (WebClient wc = new WebClient())
            {
                // Runs when the list request finishes. A failed request, an unreadable list and an
                // empty update set each end by setting HasUpdatedTextures. Otherwise downloads are
                // started, and their handlers set the flag.
                wc.UploadStringCompleted += (sender, e) =>
                                                {
                                                    // A cancelled or failed request ends the check
                                                    // without changing any product rows or files.
                                                    if (e.Cancelled || e.Error != null)
                                                    {
                                                        HasUpdatedTextures = true;
                                                        return;
                                                    }

                                                    var productsFromService = new List<Product>();
                                                    // Names of every listed file, so a row is kept while its file is listed, even when the
                                                    // entry cannot be read.
                                                    var listedNames = new List<string>();
                                                    try
                                                    {
                                                        var json = JSON.Parse(e.Result);
                                                        for (int i = 0; i < json.Count; i++)
                                                        {
                                                            // The extension is dropped before splitting, so
                                                            // Name-Type-7.png gives Name, Type and 7; any parts
                                                            // past the third are ignored.
                                                            var filenameParts = Path.GetFileNameWithoutExtension(json[i][JSON_FILENAME].Value).Split('-');
                                                            // With Name.png the list gets Name, but no product
                                                            // is built because there is only one part.
                                                            listedNames.Add(filenameParts[0]);
                                                            if (filenameParts.Count() < 3)
                                                            {
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                // A Type that is not a FlooringType member name
                                                                // (matched case-sensitively), a non-numeric ordinal,
                                                                // or any exception while building the Product skips
                                                                // only this entry.
                                                                try
                                                                {
                                                                    // The full Filename value, extension included, is
                                                                    // passed along with the parsed parts. The ID given
                                                                    // here is not used later, because AddProduct
                                                                    // receives only the other fields.
                                                                    productsFromService.Add(new Product(-1,
                                                                                                        filenameParts[0],
                                                                                                        (int)Enum.Parse(typeof(FlooringType), filenameParts[1]),
                                                                                                        (string)json[i][JSON_FILENAME],
                                                                                                        int.Parse(filenameParts[2]),
                                                                                                        (string)json[i][JSON_MODIFIED_DATE]));
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // A list that is not the expected JSON ends the check as a failed call does.
                                                        HasUpdatedTextures = true;
                                                        return;
                                                    }

                                                    ProductsDA productDA = new ProductsDA();
                                                    var updateProducts = new List<Product>();
                                                    // A snapshot taken before any removal; both the
                                                    // newness test and the later row replacement look
                                                    // names up in it.
                                                    var currentProducts = productDA.GetAllProducts();

                                                    currentProducts.ForEach(x =>
                                                                                {
                                                                                    // A parsed list with no entries leaves listedNames
                                                                                    // empty, so every stored product is removed here.
                                                                                    if (!listedNames.Contains(x.ProductName))
                                                                                        productDA.RemoveProduct(x.ProductID);
                                                                                });

                                                    productsFromService.ForEach(x =>
                                                                                    {
                                                                                        // Only the date part is compared, so a service time
                                                                                        // later on the same day as the stored one is
                                                                                        // skipped. A later day, or a name not stored yet,
                                                                                        // adds the entry.
                                                                                        var product = currentProducts.FirstOrDefault(y => y.ProductName == x.ProductName);
                                                                                        // If null, then we want product from service
                                                                                        if (product != null)
                                                                                            if (x.ModifiedDate.Date <= product.ModifiedDate.Date)
                                                                                                return;

                                                                                        updateProducts.Add(x);
                                                                                    });

                                                    if (updateProducts.Count > 0)
                                                    {
                                                        // Set before any download starts, so DownloadMessage
                                                        // shows 0 of the total and the completion count has
                                                        // its target.
                                                        _currentDownloadIndex = 0;
                                                        _totalDownloadIndex = updateProducts.Count;
                                                        updateProducts.ForEach(x =>
                                                                                    {
                                                                                        // Each product gets its own client and handler, so
                                                                                        // the handler's x is that product's entry.
                                                                                        using (WebClient textureWebClient = new WebClient())
                                                                                        {
                                                                                            textureWebClient.DownloadDataCompleted += (s, ev) =>
                                                                                                                                            {
                                                                                                                                                // A failed download adds no row but is still counted, so the check ends.
                                                                                                                                                if (!ev.Cancelled && ev.Error == null)
                                                                                                                                                {
                                                                                                                                                    // WriteAllBytes replaces any existing file of the
                                                                                                                                                    // same name.
                                                                                                                                                    File.WriteAllBytes(texturePath + x.Texture, ev.Result);
                                                                                                                                                    // Rows are replaced only after the file is written,
                                                                                                                                                    // so a failed download keeps the old row. Every
                                                                                                                                                    // snapshot row with this name is removed before one
                                                                                                                                                    // new row is added.
                                                                                                                                                    currentProducts.FindAll(y => y.ProductName == x.ProductName).ForEach(y => productDA.RemoveProduct(y.ProductID));
                                                                                                                                                    productDA.AddProduct(x.ProductName, x.ProductTypeID, x.Texture, x.Ordinal, x.ModifiedDate);
                                                                                                                                                }

                                                                                                                                                _currentDownloadIndex++;
                                                                                                                                                // Compared for equality, so the flag is set by the
                                                                                                                                                // completion that brings the count to the total.
                                                                                                                                                // With 3 downloads, that is the third one to finish,
                                                                                                                                                // whatever order they end in.
                                                                                                                                                if (_currentDownloadIndex == _totalDownloadIndex)
                                                                                                                                                    HasUpdatedTextures = true;
                                                                                                                                            };

                                                                                            // We have to replace spaces with an escaped space so the HTTP GET doesn't blow up
                                                                                            textureWebClient.DownloadDataAsync(new Uri(string.Format(WEB_SERVICE_GET_TEXTURE_URL, x.Texture.Replace(SPACE, ENCODED_SPACE))));                                                                                        
                                                                                        }
                                                                                    });
                                                    }
                                                    else
                                                        HasUpdatedTextures = true;
                                                };
                // Starts the request and returns at once; all further work happens in the handler
                // above.
                wc.UploadStringAsync(new Uri(WEB_SERVICE_URL), WEB_SERVICE_POST_DATA);
            }
        }
    }
}
