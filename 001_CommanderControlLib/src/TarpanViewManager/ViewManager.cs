using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using RennoVia.Controls;
using RennoVia.Controls.Common;
using SessionsWrapper;
using Tarpan.Common;

namespace TarpanViewManager
{
    /// <summary>
    /// Ties a text view and a hex view to the stream of the node viewed: the stream is opened once
    /// (the node's content, or its file slack when the views are slack views) and both views read
    /// it; a selection made in one view is shown in the other. It is the views' searcher: their
    /// Search runs a hex or boolean search session over the stream and highlights its matches.
    /// </summary>
    public class ViewManager : IHexSearch, IBooleanSearch
    {
        private readonly StreamTextViewEx textView;
        private readonly StreamHexViewEx hexView;
        private RandomStreamWrapper stream;
        private INode node;
        private bool syncing;
        private readonly HexSearchManager hexSearch = new HexSearchManager();
        private readonly BooleanSearchManager booleanSearch = new BooleanSearchManager();
        private RandomNStream searchStream;
        private int hexLength;

        public ViewManager(StreamTextViewEx textView, StreamHexViewEx hexView)
        {
            this.textView = textView;
            this.hexView = hexView;
            textView.SelectionChanged += delegate { Sync(textView, hexView); };
            hexView.SelectionChanged += delegate { Sync(hexView, textView); };
            textView.EncodingChanged += delegate (object sender, string encoding)
            {
                if (textView.Reader is EmptyReader)
                    return;
                textView.Reader.Encoding = encoding;
                textView.UpdateEncoding();
            };
            hexSearch.SearchProcess += delegate (int percent, System.Collections.ICollection matches)
            {
                hexView.ShowSearchResults();
                hexView.ApplyHexSearchResults(matches, hexLength);
            };
            booleanSearch.SearchProcess += delegate (int percent, System.Collections.ICollection matches)
            {
                textView.ShowSearchResults();
                textView.ApplyBooleanSearchResults(matches);
            };
            hexView.SetSearcher(this);
            textView.SetSearcher(this);
        }

        public void StartSearch(byte[] expression)
        {
            if (stream == null)
                return;
            hexLength = expression.Length;
            hexSearch.Delete();
            hexSearch.Create(SearchStream(), expression, 0, 0);
            hexSearch.Start();
        }

        public void StartSearch(string expression, string encoding, bool matchCase, bool wholeWord)
        {
            if (stream == null)
                return;
            booleanSearch.Delete();
            booleanSearch.Create(SearchStream(), new SearchParameters(expression, "", encoding, 0, matchCase ? 1 : 0, wholeWord ? 1 : 0), 0);
            booleanSearch.Start();
        }

        public void StopSearch()
        {
            hexSearch.Stop();
            booleanSearch.Stop();
        }

        /// <summary>
        /// The engine stream the search sessions read: the viewed stream, opened for them once.
        /// </summary>
        private IStream SearchStream()
        {
            return searchStream ?? (searchStream = new RandomNStream(stream));
        }

        private void Sync(StreamTextView from, StreamTextView to)
        {
            if (syncing || stream == null || from.FirstSelectedByte < 0)
                return;
            syncing = true;
            try
            {
                to.SelectText(from.FirstSelectedByte, from.LastSelectedByte);
                to.Refresh();
            }
            finally
            {
                syncing = false;
            }
        }

        /// <summary>
        /// The stream the views show for node, or null when it has none: a data item shows the
        /// file it lies in, a slack view the file's slack.
        /// </summary>
        private RandomStreamWrapper OpenStream(INode node)
        {
            ISelectDataNode data = node as ISelectDataNode;
            if (data != null && data.FileStreamNode != null)
                node = data.FileStreamNode;
            if (textView.IsSlack)
            {
                StorageNode storageNode = node as StorageNode;
                if (storageNode == null || storageNode.Storage == null || !storageNode.Storage.HasStream(NativeStreamNames.FileSlack))
                    return null;
                return storageNode.Storage.OpenStream(NativeStreamNames.FileSlack) as RandomStreamWrapper;
            }
            IFileStreamNode fileNode = node as IFileStreamNode;
            return fileNode != null ? fileNode.GetFileRandomStream() : null;
        }

        /// <summary>
        /// Shows node's stream in view (and in the other view when it shows nothing), the text in
        /// encoding (null keeps the current one), with the bytes from start selected (when start is
        /// negative, the bytes of a data item in its file, else none; a slack view selects none).
        /// </summary>
        public void View(StreamTextView view, INode node, string encoding, long start, long length)
        {
            ISelectDataNode data = node as ISelectDataNode;
            if (start < 0 && data != null && !textView.IsSlack)
            {
                start = (long)data.StartPosition;
                length = (long)data.Length;
            }
            if (node != this.node || stream == null)
            {
                Release();
                this.node = node;
                stream = node != null ? OpenStream(node) : null;
                hexView.Reader = new EmptyReader();
                textView.Reader = new EmptyReader();
            }
            if (stream == null)
            {
                view.Refresh();
                return;
            }
            if (hexView.Reader is EmptyReader)
                hexView.Reader = new ConstEncoding(new CsRandomStream(stream, false));
            if (textView.Reader is EmptyReader)
                textView.Reader = encoding != null ? new ConstEncoding(new CsRandomStream(stream, false), encoding) : new ConstEncoding(new CsRandomStream(stream, false));
            else if (encoding != null && encoding != textView.Reader.Encoding)
            {
                textView.Reader.Encoding = encoding;
                textView.UpdateEncodingMenuSate(encoding);
                textView.UpdateEncoding();
            }
            if (start >= 0 && length > 0)
            {
                hexView.SelectText(start, start + length - 1);
                textView.SelectText(start, start + length - 1);
            }
            hexView.Refresh();
            textView.Refresh();
        }

        /// <summary>
        /// Empties view; the stream is released once neither view shows it.
        /// </summary>
        public void Clear(StreamTextView view)
        {
            view.Reader = new EmptyReader();
            view.Refresh();
            if (hexView.Reader is EmptyReader && textView.Reader is EmptyReader)
                Release();
        }

        private void Release()
        {
            node = null;
            if (stream != null)
            {
                hexSearch.Delete();
                booleanSearch.Delete();
                if (searchStream != null)
                    searchStream.Dispose();
                searchStream = null;
                stream.Dispose();
                stream = null;
            }
        }
    }
}
