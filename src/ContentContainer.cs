 /// <summary>
 /// Base for tab-separated content tables. Load fetches the text named by contentName, trying the
 /// remote copy before the local one, splits it into lines and passes the header row's cells and
 /// all lines to the subclass's LoadContent once. Subclasses must set contentName in their
 /// constructor before Load runs.
 /// </summary>
 public abstract class ContentContainer
    {
        
        protected string contentName;
        bool init;

        public ContentContainer()
        {
            init = false;
        }

        public void Load()
        {
            if (!init)
            {
                string content = ContentManager.LoadContentRemote(contentName);
                if (content == null || content == string.Empty)
                {
                    content = ContentManager.LoadContent(contentName);
                }                   
                // When both sources are empty, init stays false, so a later Load call tries again.
                if (string.IsNullOrEmpty(content))
                    return;
                // Splitting on both '\n' and '\r' with empty entries removed turns CRLF endings
                // and blank lines into nothing, so line indexes count only non-empty lines.
                string[] lines = content.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                string[] count = lines[0].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

                LoadContent(count, lines);

                // Set only after LoadContent returns, so repeated Load calls skip parsing but
                // still run the garbage collection below.
                init = true;
            }
            System.GC.Collect();
        }

        protected virtual void LoadContent(string[] count, string[] lines)
        {

        }
    }
