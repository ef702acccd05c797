using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace PicasaMobileInterface
{
    public static class SyndicationFeed
    {
        /// <summary>
        /// Load a stream and convert it into a list of FeedItems
        /// </summary>
        /// <param name="stream">Stream to be converted into FeedItems</param>
        /// <returns>A task holding the list of FeedItems</returns>
        public static Task<ObservableCollection<FeedItem>> Load(Stream stream)
        {
            ObservableCollection<FeedItem> feedList = new ObservableCollection<FeedItem>();
            // Bind the method to the completion source.
            var tcs = new TaskCompletionSource<ObservableCollection<FeedItem>>();

            try
            {
                // Parse the Stream into an XmlDocument
                XmlDocument rssDom = new XmlDocument();
                // A document that does not load (malformed XML, missing document element) lands
                // in the outer catch, yielding an empty list.
                rssDom.Load(stream);

                // Set up a namespace reference (used for the "dc" and "content" elements, which
                // use both a name and namespace for each element).
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(rssDom.NameTable);
                // If the feed does not declare the prefix, GetNamespaceOfPrefix returns an empty
                // string and the prefix is bound to no namespace, so dc:creator lookups match
                // nothing.
                nsmgr.AddNamespace("dc", rssDom.DocumentElement.GetNamespaceOfPrefix("dc"));
                nsmgr.AddNamespace("content", rssDom.DocumentElement.GetNamespaceOfPrefix("content"));

                // Using XPath, locate each "item" element of the channel.
                XmlNodeList xnl = rssDom.SelectNodes("rss/ channel/item");
                for (int i = 0; i < xnl.Count; i++)
                {
                    FeedItem item = new FeedItem();
                    // Find this item's title element.
                    if (xnl[i].SelectSingleNode("title") != null)
                        item.Title = xnl[i].SelectSingleNode("title").InnerText;

                    // Find this item's link element.
                    if (xnl[i].SelectSingleNode("link") != null)
                        item.Link = xnl[i].SelectSingleNode("link").InnerText;

                    // Find this item's pubDate element. RSS dates are written in English; one that
                    // can't be read leaves the date unset and the item is still added.
                    DateTime published;
                    if (xnl[i].SelectSingleNode("pubDate") != null && DateTime.TryParse(xnl[i].SelectSingleNode("pubDate").InnerText, CultureInfo.InvariantCulture, DateTimeStyles.None, out published))
                        item.PublishDate = published;

                    // Find this item's "dc:creator" element (which is in a different XML namespace).
                    if (xnl[i].SelectSingleNode("dc:creator", nsmgr) != null)
                        item.Creator = xnl[i].SelectSingleNode("dc:creator", nsmgr).InnerText;

                    // Find the item's category tags
                    if (xnl[i].SelectSingleNode("category") != null)
                    {
                        // A failure while reading categories is swallowed here so the item is
                        // still added, possibly with only some of its categories.
                        try
                        {
                            // SelectNodes is re-run for every pass of the loop and again inside
                            // it, so an item with n categories runs the query about 2n times.
                            for (int j = 0; j < xnl[i].SelectNodes("category").Count; j++)
                            {
                                item.Category.Add(xnl[i].SelectNodes("category").Item(j).InnerText);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Find this item's description element.
                    if (xnl[i].SelectSingleNode("description") != null)
                        item.Description = xnl[i].SelectSingleNode("description").InnerText;

                    // Find this item's "content:encoded" element (which is in a different XML namespace).
                    if (xnl[i].SelectSingleNode("content:encoded", nsmgr) != null)
                        item.Content = xnl[i].SelectSingleNode("content:encoded", nsmgr).InnerText;
                    else // Use description instead if not found
                        item.Content = item.Description;

                    feedList.Add(item);
                }

                // The task is already complete when returned; all parsing runs synchronously on
                // the caller's thread, so awaiting this does not move work off the UI thread.
                tcs.TrySetResult(feedList);
            }
            catch (Exception)
            {
                // Ignores any errors and just returns an empty list
                tcs.TrySetResult(new ObservableCollection<FeedItem>());
            }
            return tcs.Task;
        }
    }

    public class FeedItem
    {
        public string Title { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue when the item has no pubDate or one that can't be read.
        /// </summary>
        public DateTime PublishDate { get; set; }
        public string Creator { get; set; }
        /// <summary>
        /// Starts as an empty list so categories can be added without a null check; a caller
        /// assigning null here would break that.
        /// </summary>
        public List<string> Category { get { return _category; } set { _category = value; } }
        private List<string> _category = new List<string>();
        public string Description { get; set; }
        public string Content { get; set; }
    }
}
