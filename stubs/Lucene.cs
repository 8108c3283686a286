// Stand-in for the Lucene.Net 2.9 API that Global.asax.cs calls (2.9 is not served here).
// Each type hands on to Lucene.Net 4.8, which is referenced under the alias "lucene".
// Only the members that are called are declared.
extern alias lucene;
using System.IO;
using L = lucene::Lucene.Net;
using LuceneVersion = lucene::Lucene.Net.Util.LuceneVersion;

namespace Lucene.Net.Store
{
}

namespace Lucene.Net.Analysis.Standard
{
    public class StandardAnalyzer
    {
        /// <summary>
        /// Analysis here uses Lucene.Net 4.8's StandardAnalyzer, whose tokenizer follows the
        /// Unicode word-break rules, so indexed and parsed terms can differ from those that 2.9's
        /// StandardAnalyzer produced.
        /// </summary>
        internal readonly L.Analysis.Standard.StandardAnalyzer Inner = new L.Analysis.Standard.StandardAnalyzer(LuceneVersion.LUCENE_48);
    }
}

namespace Lucene.Net.Documents
{
    public class Field
    {
        public enum Store { YES, NO }
        public enum Index { NOT_ANALYZED }

        internal readonly L.Documents.Field Inner;

        // Tokenized and not stored.
        public Field(string name, TextReader reader)
        {
            Inner = new L.Documents.TextField(name, reader);
        }

        // NOT_ANALYZED: the value is one term.
        public Field(string name, string value, Store store, Index index)
        {
            Inner = new L.Documents.StringField(name, value, store == Store.YES ? L.Documents.Field.Store.YES : L.Documents.Field.Store.NO);
        }
    }

    public class Document
    {
        internal readonly L.Documents.Document Inner;

        public Document() : this(new L.Documents.Document())
        {
        }

        internal Document(L.Documents.Document inner)
        {
            Inner = inner;
        }

        public void Add(Field field)
        {
            Inner.Add(field.Inner);
        }

        public string Get(string name)
        {
            return Inner.Get(name);
        }
    }
}

namespace Lucene.Net.Index
{
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Documents;

    public class IndexWriter
    {
        private readonly L.Store.Directory directory;
        private readonly L.Index.IndexWriter writer;

        // create: a new index replaces whatever was at path.
        public IndexWriter(string path, StandardAnalyzer analyzer, bool create)
        {
            directory = L.Store.FSDirectory.Open(path);
            var config = new L.Index.IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer.Inner);
            // With create false, this stub opens with CREATE_OR_APPEND, which makes a new index
            // when none exists at path. In 2.9, asking to append to a missing index throws
            // instead.
            config.OpenMode = create ? L.Index.OpenMode.CREATE : L.Index.OpenMode.CREATE_OR_APPEND;
            writer = new L.Index.IndexWriter(directory, config);
        }

        public void AddDocument(Document doc)
        {
            writer.AddDocument(doc.Inner);
        }

        public void Optimize()
        {
            writer.ForceMerge(1);
        }

        public void Close()
        {
            writer.Dispose();
            directory.Dispose();
        }
    }
}

namespace Lucene.Net.Search
{
    using Lucene.Net.Documents;

    public class Query
    {
        internal readonly L.Search.Query Inner;

        internal Query(L.Search.Query inner)
        {
            Inner = inner;
        }
    }

    public abstract class Searcher
    {
        public abstract Hits Search(Query query);
    }

    public class IndexSearcher : Searcher
    {
        private readonly L.Search.IndexSearcher searcher;

        public IndexSearcher(string path)
        {
            searcher = new L.Search.IndexSearcher(L.Index.DirectoryReader.Open(L.Store.FSDirectory.Open(path)));
        }

        public override Hits Search(Query query)
        {
            var top = searcher.Search(query.Inner, System.Math.Max(1, searcher.IndexReader.MaxDoc));
            return new Hits(searcher, top.ScoreDocs);
        }
    }

    // The hits of one search, best score first.
    public class Hits
    {
        private readonly L.Search.IndexSearcher searcher;
        private readonly L.Search.ScoreDoc[] scoreDocs;

        internal Hits(L.Search.IndexSearcher searcher, L.Search.ScoreDoc[] scoreDocs)
        {
            this.searcher = searcher;
            this.scoreDocs = scoreDocs;
        }

        public int Length()
        {
            return scoreDocs.Length;
        }

        public Document Doc(int n)
        {
            return new Document(searcher.Doc(scoreDocs[n].Doc));
        }
    }
}

namespace Lucene.Net.QueryParsers
{
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Search;

    public class QueryParser
    {
        private readonly L.QueryParsers.Classic.QueryParser parser;

        public QueryParser(string field, StandardAnalyzer analyzer)
        {
            parser = new L.QueryParsers.Classic.QueryParser(LuceneVersion.LUCENE_48, field, analyzer.Inner);
        }

        public Query Parse(string query)
        {
            return new Query(parser.Parse(query));
        }
    }
}
