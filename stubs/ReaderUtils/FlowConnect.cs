// Stand-in for the maker's ReaderUtils library, which no registry serves: reads a Flow server's
// preferences, served as preferences.xml under the Flow URL (see stubs/flow).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using RestSharp;

namespace ReaderUtils
{
    public class FlowPreferenceItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class FlowConnect
    {
        private readonly string flowURL;

        /// <summary>
        /// flowURL is the server and path of the Flow server, without a scheme, such as
        /// "localhost/chameleon".
        /// </summary>
        public FlowConnect(string flowURL)
        {
            this.flowURL = flowURL;
        }

        /// <summary>
        /// This returns the server's preferences, or none when the server cannot be read.
        /// </summary>
        public ICollection<FlowPreferenceItem> GetPreferences()
        {
            List<FlowPreferenceItem> items = new List<FlowPreferenceItem>();

            try
            {
                RestClient client = new RestClient("http://" + flowURL);
                client.Timeout = 5000;
                IRestResponse response = client.Execute(new RestRequest("preferences.xml", Method.GET));
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    foreach (XElement item in XDocument.Parse(response.Content).Root.Elements("item"))
                    {
                        items.Add(new FlowPreferenceItem { Name = (string)item.Attribute("name"), Value = item.Value });
                    }
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.Error, "Error reading the Flow preferences from " + flowURL + ": " + ex.Message);
            }

            return items;
        }
    }

    public static class FlowPreferences
    {
        /// <summary>
        /// This returns the value of the named preference, or "" when there is none.
        /// </summary>
        public static string GetValue(this ICollection<FlowPreferenceItem> items, string name)
        {
            FlowPreferenceItem item = items.FirstOrDefault(i => i.Name == name);
            return (item == null) ? "" : item.Value;
        }
    }
}
