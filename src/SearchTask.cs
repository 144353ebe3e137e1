/*
 * Runs a query through the addin's Search on a background thread and hands the resulting XML
 * element to SearchComplete handlers. SetSearchTask must be called before StartTask, because with
 * no addin set Search returns without raising the event. Any exception from the addin becomes a
 * SearchTaskException element holding the message, so handlers still get an element.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

namespace LanveTec.ENMarket.InventoryIntegration
{
    class SearchTask
    {
        public delegate void SearchCompleteHandler(XmlElement searchResultsXML);

        CompoundSelectorAddin mAddin;
        string mQueryString;
        string mSearchType;
        public Thread SearchThread;

        public void SetSearchTask(CompoundSelectorAddin addin, string queryString, string searchType)
        {
            mAddin = addin;
            mQueryString = queryString;
            mSearchType = searchType;
        }

        public event SearchCompleteHandler SearchComplete;

        public void Search()
        {
            XmlElement searchResultsXML = null;
            if (mAddin != null)
            {
                try
                {
                    searchResultsXML = mAddin.Search(mQueryString, mSearchType);
                }
                catch (Exception ex)
                {
                    // Nothing should throw out of Search
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<SearchTaskException></SearchTaskException>");
                    XmlElement elem = doc.CreateElement("Message");
                    XmlText text = doc.CreateTextNode(ex.Message);
                    // The document was just loaded with a root, so the element and then its text
                    // are attached, giving SearchTaskException/Message containing the exception
                    // text.
                    if (doc.DocumentElement != null)
                        doc.DocumentElement.AppendChild(elem);
                    if (doc.DocumentElement != null)
                        doc.DocumentElement.LastChild.AppendChild(text);
                    searchResultsXML = doc.DocumentElement;
                }
                finally
                {
                    // Handlers run on the UI thread through BeginInvoke when the delegate's target
                    // is a Control that needs invoking; otherwise they run on the search thread.
                    object syncTarget = SearchComplete.Target;
                    if (syncTarget is Control && ((Control)syncTarget).InvokeRequired)
                        ((Control)syncTarget).BeginInvoke(SearchComplete, new object[] { searchResultsXML });
                    else
                        SearchComplete(searchResultsXML);
                }
            }
        }

        public void StartTask()
        {
            // Each call starts a new thread and replaces the stored reference.
            SearchThread = new Thread(new ThreadStart(Search));
            SearchThread.Start();
        }
    }
}
