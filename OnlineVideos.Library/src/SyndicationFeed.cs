/*
 * Parses an RSS document from a stream into FeedItem objects, one per item under channel, copying
 * title, link, pubDate, dc:creator, category, description and content:encoded when present. All
 * work runs synchronously inside Load, which returns an already completed task, so awaiting it
 * adds no concurrency. The task never faults: whatever items were built before an error are its
 * result.
 */
namespace OnlineVideos.Library
{    
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml;
    public static class SyndicationFeed
    {
        /// <summary>
        /// The stream is read here but not disposed; that stays with the caller.
        /// </summary>
        public static Task<ObservableCollection<FeedItem>> Load(System.IO.Stream stream)
        {
            ObservableCollection<FeedItem> PostList = new ObservableCollection<FeedItem>();
            var tcs = new TaskCompletionSource<ObservableCollection<FeedItem>>();
            try
            {
                XmlDocument _rssXmlDoc = new XmlDocument();
                _rssXmlDoc.Load(stream);
                XmlNamespaceManager _namespaceManager = new XmlNamespaceManager(_rssXmlDoc.NameTable);

                // Prefixes are resolved from the root element's own declarations, so the dc: and
                // content: queries below match whatever URIs this feed binds.
                _namespaceManager.AddNamespace("dc", _rssXmlDoc.DocumentElement.GetNamespaceOfPrefix("dc"));
                _namespaceManager.AddNamespace("content", _rssXmlDoc.DocumentElement.GetNamespaceOfPrefix("content"));

                // Only items under channel under an rss root are found; a feed with another root,
                // such as Atom, gives an empty collection.
                XmlNodeList _rssItems = _rssXmlDoc.SelectNodes("rss /channel/item");

                for (int i = 0; i < _rssItems.Count; i++)
                {
                    FeedItem _post = new FeedItem();
                    // Each field stays null when its element is absent; each node is looked up
                    // once to test and again to read.
                    if (_rssItems[i].SelectSingleNode("title") != null)
                    {
                        _post.Title = _rssItems[i].SelectSingleNode("title").InnerText;
                    }
                    if (_rssItems[i].SelectSingleNode("link") != null)
                    {
                        _post.Link = _rssItems[i].SelectSingleNode("link").InnerText;
                    }
                    DateTime _published;
                    // RSS dates are written in English; one that can't be read leaves the date unset
                    // and the item is still added.
                    if (_rssItems[i].SelectSingleNode("pubDate") != null && DateTime.TryParse(_rssItems[i].SelectSingleNode("pubDate").InnerText, CultureInfo.InvariantCulture, DateTimeStyles.None, out _published))
                    {
                        _post.PublishDate = _published;
                    }
                    if (_rssItems[i].SelectSingleNode("dc:creator", _namespaceManager) != null)
                    {
                        _post.Creator = _rssItems[i].SelectSingleNode("dc:creator", _namespaceManager).InnerText;
                    }
                    if (_rssItems[i].SelectSingleNode("category") != null)
                    {
                        _post.Category = _rssItems[i].SelectSingleNode("category").InnerText;
                    }
                    if (_rssItems[i].SelectSingleNode("description") != null)
                    {
                        _post.Description = _rssItems[i].SelectSingleNode("description").InnerText;
                    }
                    if (_rssItems[i].SelectSingleNode("content:encoded", _namespaceManager) != null)
                    {
                        _post.Content = _rssItems[i].SelectSingleNode("content:encoded", _namespaceManager).InnerText;
                    }
                    // Some feeds do not have a separate "content:encoded" element. Instead, the "description" element hosts the content.
                    else
                    {
                        // Description may itself be null here, and then Content is null too.
                        _post.Content = _post.Description;
                    }

                    PostList.Add(_post);
                }

                tcs.TrySetResult(PostList);
            }
            catch (Exception)
            {
                // A stream that is not well-formed XML fails in Load before any item is built, so
                // the result is then an empty collection.
                tcs.TrySetResult(PostList);
            }
            return tcs.Task;
        }
    }
    /// <summary>
    /// Plain holder filled by SyndicationFeed.Load; PublishDate is DateTime.MinValue when the item
    /// had no readable date.
    /// </summary>
    public class FeedItem
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public DateTime PublishDate { get; set; }
        public string Creator { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
    }
}
