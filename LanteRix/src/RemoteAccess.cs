/*
 * Downloads a URL either as a string returned to the caller or as raw bytes written to a local
 * file.
 */
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace LanteRix {
    public class RemoteAccess {
        public string ReadRemoteFile(string url) {
            using (WebClient client = new WebClient()) {
                return client.DownloadString(url);
            }
        }

        public void DownloadRemoteFile(string url, string localFilename) {
            WebClient client = new WebClient();
            try {
                byte[] response = client.DownloadData(url);
                // FileMode.Create overwrites an existing file, and nothing is written if the
                // download throws.
                using (FileStream fs = new FileStream(localFilename, FileMode.Create)) {
                    fs.Write(response, 0, response.Length);
                }
            } finally {
                if (client != null) client.Dispose();
            }
        }
    }
}
