// Stand-in for Unity's UnityEngine.WWWForm: form fields that WWW posts as
// application/x-www-form-urlencoded.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<string> fieldNames = new List<string>();
        private readonly List<string> fieldValues = new List<string>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            fieldNames.Add(fieldName);
            fieldValues.Add(value ?? string.Empty);
        }

        public byte[] data
        {
            get
            {
                StringBuilder body = new StringBuilder();
                for (int i = 0; i < fieldNames.Count; i++)
                {
                    if (i > 0) body.Append('&');
                    body.Append(Uri.EscapeDataString(fieldNames[i]));
                    body.Append('=');
                    body.Append(Uri.EscapeDataString(fieldValues[i]));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }
    }
}
