/*
 * Downloads a zip archive from the configured server's uploads path and unpacks its entries into a
 * resources folder under Unity's persistent data path, as a loading task. SetUp fetches the i18n
 * object from the context. Update wraps the extraction coroutine in
 * CollectionsHelper.SafeEnumerator, and the coroutine yields once after each file it writes. The
 * static upgradeVersion becomes 2 only after every entry has been processed, and running is true
 * only while the coroutine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

using UnityEngine;

using Commons.Backend;
using Commons.Backend.Rest;
using Commons.Backend.SFS;
using Commons.Injector;
using Commons.Locale;
using Commons.Utils;

namespace Commons.Loading
{
    public class UpgradeI18nTask : BasicLoadingTask
    {
        public static int upgradeVersion;

        public static readonly string Filename = "i18n.zip";

        Commons.Locale.I18n i18n;

        /// <summary>
        /// Reset in the finally block, so it returns to false even when the download or extraction
        /// throws.
        /// </summary>
        bool running;

        public UpgradeI18nTask() : base(0)
        {
        }

        public override void SetUp()
        {
            this.i18n = Context.Instance.GetObject<I18n>("i18n");
        }

        public override IEnumerator Update()
        {
            return CollectionsHelper.SafeEnumerator(SafeUpdate(), null);
        }

        IEnumerator SafeUpdate()
        {
            running = true;
            try
            {
                using (var request = new HttpGet(
                    String.Format("{0}/uploads/{1}",
                        Commons.Config.Instance.Get("server.url"),
                        Filename)))
                {
                    Stream requestBodyStream = request.SendRequest();
                    // Checked before anything is written, so a failed download leaves the files as
                    // they were.
                    if(request.StatusCode != HttpStatusCode.OK) {
                        throw new Exception("Failed to load");
                    }
                    // Normalized to a full path ending in a separator, so the prefix test below
                    // compares paths in the same form and rejects a sibling folder such as
                    // resources2.
                    var resourcesDir = Path.GetFullPath(Application.persistentDataPath + "/resources/");
                    using (var zis = new ZipInputStream(requestBodyStream)) {
                        var entry = zis.GetNextEntry();
                        while (entry != null)
                        {
                            Logger.enabled = true;
                            Logger.Debug("Processing: {0}", entry.ToString());

                            var outFn = Path.GetFullPath(Path.Combine(resourcesDir, entry.Name));
                            // An entry named ../x.txt resolves to the persistent data folder
                            // itself, fails this test and is skipped without being written.
                            if (!outFn.StartsWith(resourcesDir, StringComparison.Ordinal))
                            {
                                Logger.Debug("Skipping entry outside resources folder: {0}", entry.Name);
                                entry = zis.GetNextEntry();
                                continue;
                            }
                            var outPath = Path.GetDirectoryName(outFn);
                            // Creates any missing parent folders for nested entry names such as
                            // a/b.json.
                            Directory.CreateDirectory(outPath);
                            // A directory entry has no file to write; creating its folder is all.
                            if (entry.IsDirectory)
                            {
                                entry = zis.GetNextEntry();
                                continue;
                            }

                            Logger.Debug("outFn: {0} outPath: {1}", outFn, outPath);

                            using (var outFileStream = File.Create(outFn))
                            {
                                var buffer = new byte[4096];
                                // Copies only the current entry's bytes, because reads from the
                                // zip stream stop at the end of each entry.
                                StreamUtils.Copy(zis, outFileStream, buffer);
                                outFileStream.Flush();
                                outFileStream.Close();
                            }
                            // Yielding once per written file spreads the extraction across frames.
                            yield return null;
                            entry = zis.GetNextEntry();
                        }
                    }

                    Logger.Debug("Loaded zip file {0}", Filename);
                }

                // Reached only when nothing threw, so a failed load leaves upgradeVersion
                // unchanged.
                upgradeVersion = 2;
            }
            finally
            {
                running = false;
            }
        }
    }
}
