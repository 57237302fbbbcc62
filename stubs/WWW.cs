// Stand-in for Unity's WWWForm and WWW: the form is posted with System.Net.Http.
using System.Net.Http.Headers;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            ByteArrayContent part = new ByteArrayContent(contents);
            part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
            content.Add(part, fieldName, fileName);
        }
    }

    public class WWW
    {
        public WWW(string url, WWWForm form)
        {
            using (HttpClient client = new HttpClient())
            {
                // Blocks until the reply is read; Unity's WWW starts the request and returns at
                // once.
                text = client.PostAsync(url, form.content).Result.Content.ReadAsStringAsync().Result;
            }
        }

        public string text { get; }
    }
}
