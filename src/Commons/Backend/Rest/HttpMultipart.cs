/*
 * Builds a complete multipart/form-data body in memory while the object is constructed: optional
 * text fields first, then one part per file, then the closing boundary. The finished bytes are
 * stored in data, and the matching Content-Length and Content-Type headers are set. As a result,
 * the files are read from disk only here and not again when the request goes out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Commons.Backend.Rest
{
    public class HttpMultipart : HttpPost
    {
        protected byte[] boundarybytes;

        public HttpMultipart(string url, string[] filenames, IDictionary<string, string> formData = null, int timeout = -1) : base(url, timeout)
        {
            // The boundary is a dash prefix plus the current tick count in hex; for example, 255
            // ticks would append ff.
            string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            MemoryStream memStream = new MemoryStream();

            if (formData != null)
            {
                // Each part starts with CRLF, two dashes and the boundary, so the body opens with
                // an empty line before the first boundary.
                string formTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";

                foreach (KeyValuePair<string, string> kvp in formData)
                {
                    string formItem = string.Format(formTemplate, kvp.Key, kvp.Value);
                    byte[] formItemBytes = Encoding.UTF8.GetBytes(formItem);
                    memStream.Write(formItemBytes, 0, formItemBytes.Length);
                }
            }

            string headerTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            
            foreach (string filename in filenames)
            {
                // Both the part name and the filename are the bare file name; a path ending in
                // logs/app.txt gives app.txt for each.
                string header = string.Format(headerTemplate, Path.GetFileName(filename), Path.GetFileName(filename));
                byte[] headerbytes = Encoding.UTF8.GetBytes(header);
                memStream.Write(headerbytes, 0, headerbytes.Length);

                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Files are copied 1024 bytes at a time, but the whole content ends up in
                    // memory.
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memStream.Write(buffer, 0, bytesRead);
                    }
                    fileStream.Close();
                }
            }

            // The closing boundary carries two trailing dashes and marks the end of the body.
            string endboundary = "\r\n--" + boundary + "--\r\n";
            byte[] endbytes = Encoding.UTF8.GetBytes(endboundary);
            memStream.Write(endbytes, 0, endbytes.Length);

            data = memStream.ToArray();
            memStream.Close();

            // Content-Length is the byte count of the finished body, boundaries included.
            AddRequestHeader("Content-Length", data.Length.ToString());
            AddRequestHeader("Content-Type", "multipart/form-data; boundary=" + boundary);
        }
    }
}
