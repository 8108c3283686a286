/*
 * Wires up MVC routing, the controller factory, site settings and forms sign-in, and can build a
 * Lucene full-text index of named locations on a background thread at startup. Application_Start
 * copies settings into Configuration. If Lucene is enabled it sets the index folder and starts the
 * indexing thread, and then it starts the mail service. The indexer reads three location tables,
 * turns each row into a document through create_doc and writes a fresh index; Searching parses a
 * keyword and reads the hits back into search items. Indexing and searching share my_lock, the
 * analyzer, the parser, the searcher and ServerMapPath, so a search waits while the index is being
 * built.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Collections.Generic;
using System.Threading;
using System.Data.SqlClient;
using Lucene.Net.Store;
using System.Reflection;
using log4net;
using Lucene.Net.Search;
using System.IO;
using Lucene.Net.QueryParsers;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using SNFramework.Net.SNFramework.Services.Mail;
using SNFramework.Net.SNFramework;
using WELRINIX;
using WELRINIX.ExtensionClass;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.Core.ConcreteServices;

namespace WELRINIX
{
    // Note: For instructions on enabling IIS6 or IIS7 classic mode, 
    // visit http://go.microsoft.com/?LinkId=9394801

    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Folder the index is written to and read from; it stays empty unless Lucene is enabled at
        /// startup.
        /// </summary>
        public static string ServerMapPath = "";
        public static StandardAnalyzer analyzer = new StandardAnalyzer();
        /// <summary>
        /// Held for the whole index build and around each parse and search, so these never run at
        /// once on the shared parser, searcher and index.
        /// </summary>
        public static object my_lock = new object();
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Opened by the first search and reused by every later one.
        /// </summary>
        public static Searcher searcher = null;
        /// <summary>
        /// Parses keywords against the "text" field with the analyzer the indexer uses, so query
        /// words are split and normalized the same way as the indexed names.
        /// </summary>
        public static QueryParser parser = new QueryParser("text", analyzer);
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers and .upload files bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("{file}.upload");
            // Default matches at most three segments, so a four-segment URL such as
            // "Public/Index/socialnetworkmember/id42" falls through to the route below.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new { controller = "Home", action = "Index", id = UrlParameter.Optional } // Parameter defaults
            );
            // "id42" gives friendid 42; "idabc" fails the digits constraint, so this route doesn't
            // match.
            routes.MapRoute(
              null,
              "Public/Index/socialnetworkmember/id{friendid}", // URL with parameters
              new { controller = "Public", action = "Index", id = UrlParameter.Optional }, // Parameter defaults
              new { friendid = @"\d+" }
            );
        }

        protected void Application_Start()
        {
            // Logging is set up first so that later startup steps can log.
            Log.EnsureInitialized();
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
            //Specify a controller factory so if controllers have dependency, we need 
            //to inject its dependency 
            ControllerBuilder.Current.SetControllerFactory(new StructureMapControllerFactory());
            // These values are copied into Configuration before any request is served.
            Configuration.SITENAME = Properties.Settings.Default.SiteName;
            Configuration.DOMAIN_NAME = Properties.Settings.Default.DomainName;
            Configuration.KEYENCRYPT = Properties.Settings.Default.KeyEncrypt;


            if (Properties.Settings.Default.EnableLucene)
            {
                // Must be set before build_lucene_index, because the build thread reads
                // ServerMapPath.
                ServerMapPath = Server.MapPath("/DFSSearchEngineIndexer");
                build_lucene_index(this.Application);
            }
            // Runs whether or not Lucene is enabled, and doesn't wait for the index build on its
            // own thread.
            SNFramework.Net.SNFramework.ScheduleServices.SendMailProviderService.StartServiceSendEmail();
        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
            // A request without the forms cookie keeps the user the pipeline already set.
            HttpCookie authCookie = Request.Cookies[FormsAuthentication.FormsCookieName];

            if (authCookie != null)
            {
                FormsAuthenticationTicket authTicket = FormsAuthentication.Decrypt(authCookie.Value);

                // Only the ticket's user name is carried into the principal, as an identity with
                // authentication type "Forms".
                GenericIdentity userIdentity = new GenericIdentity(authTicket.Name, "Forms");
                CustomPrincipal userPrincipal = new CustomPrincipal(userIdentity);

                Context.User = userPrincipal;

            }

        }

        /// <summary>
        /// Returns at once while the build runs on a new thread; threadproc_build doesn't use the
        /// app it is passed.
        /// </summary>
        public static void build_lucene_index(HttpApplicationState app)
        {
            Thread oT = new Thread(new ParameterizedThreadStart(threadproc_build));
            oT.Start(app);
        }

        static private void threadproc_build(object obj)
        {
            // Holding my_lock for the whole build keeps searches out until the index is closed.
            lock (my_lock)
            {
                IndexWriter oIndexWriter = null;
                SqlConnection objConn = null;
                try
                {
                    // The true argument creates a new index, replacing any earlier one in the
                    // folder.
                    oIndexWriter = new IndexWriter(ServerMapPath, analyzer, true);
                    objConn = new SqlConnection(Properties.Settings.Default.DBSNLConnectionString);
                    objConn.Open();
                    String strQuery = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM SystemLocations";
                    SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(strQuery, objConn);
                    DataSet myDataSet = new DataSet();
                    mySqlDataAdapter.Fill(myDataSet, "SystemLocations");
                    // A row whose cast fails, such as a NULL column that can't be cast to Double
                    // or String, is skipped, and the loop goes on.
                    foreach (DataRow oDataRow in myDataSet.Tables["SystemLocations"].Rows)
                    {
                        try
                        {
                            oIndexWriter.AddDocument(create_doc((Double)oDataRow["CoordX"], (Double)oDataRow["CoordY"], (Double)oDataRow["CoordZ"], (String)oDataRow["NameLocation"]));
                        }
                        catch
                        {
                        }
                    }


                    // User locations are added to the same index with the same steps.
                    strQuery = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM UserLocations";
                    mySqlDataAdapter = new SqlDataAdapter(strQuery, objConn);
                    myDataSet = new DataSet();
                    mySqlDataAdapter.Fill(myDataSet, "UserLocations");
                    foreach (DataRow oDataRow in myDataSet.Tables["UserLocations"].Rows)
                    {
                        try
                        {

                            oIndexWriter.AddDocument(create_doc((Double)oDataRow["CoordX"], (Double)oDataRow["CoordY"], (Double)oDataRow["CoordZ"], (String)oDataRow["NameLocation"]));
                        }
                        catch
                        {

                        }



                    }

                    // Access point locations form the third and last table added.
                    strQuery = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM MACAccessPointLocations";
                    mySqlDataAdapter = new SqlDataAdapter(strQuery, objConn);
                    myDataSet = new DataSet();
                    mySqlDataAdapter.Fill(myDataSet, "MACAccessPointLocations");
                    foreach (DataRow oDataRow in myDataSet.Tables["MACAccessPointLocations"].Rows)
                    {
                        try
                        {

                            oIndexWriter.AddDocument(create_doc((Double)oDataRow["CoordX"], (Double)oDataRow["CoordY"], (Double)oDataRow["CoordZ"], (String)oDataRow["NameLocation"]));
                        }
                        catch
                        {

                        }



                    }

                    // Merges the index segments once all three tables have been added.
                    oIndexWriter.Optimize();
                }
                catch (Exception e)
                {
                    // If a step fails, for example the database can't be opened, the index keeps
                    // whatever was added before the failure, and only the message is logged.
                    log.Fatal("exception building Lucene index: " + e.Message);
                }
                finally
                {
                    // Closed on failure too, so the index's write lock is released.
                    if (objConn != null)
                        objConn.Close();
                    if (oIndexWriter != null)
                        oIndexWriter.Close();
                }
            }
        }

        /// <summary>
        /// Turns one location into a document: a searchable name plus stored coordinates and the
        /// stored name.
        /// </summary>
        static Document create_doc(Double CoordX, double CoordY, double CoordZ, String text)
        {
            Document doc = new Document();
            // This field comes from a reader, so it is tokenized for search but not stored; hits
            // read the name from raw_text instead.
            doc.Add(new Field("text", new StringReader(text)));
            // Coordinates are stored as text with the current culture's format and are read back
            // in Searching with Double.Parse.
            doc.Add(new Field("CoordX", Convert.ToString(CoordX), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("CoordY", Convert.ToString(CoordY), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("CoordZ", Convert.ToString(CoordZ), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("raw_text", text, Field.Store.YES, Field.Index.NOT_ANALYZED));
            return doc;
        }

        public static List<SNFramework.Net.SNFramework.DomainServices.InputModels.SearchItemInputModel> Searching(String text_user_entered)
        {
            // Each search has a query of its own, and the shared parser is used under the lock, so
            // searches at the same time don't take each other's query. An empty or unparsable
            // keyword leaves no query, so the search below fails and finds nothing.
            Query query = null;
            try
            {
                // Null or "" throws here; the exception is logged and query stays null.
                if ((text_user_entered == null) || (text_user_entered == ""))
                    throw new System.Exception("You forgot to enter something to search for...");

                lock (my_lock)
                    query = parser.Parse(text_user_entered);
            }
            catch (Exception e)
            {
                log.Fatal(e.Message);
            }

            lock (my_lock)
            {
                Hits oHits = null;
                try
                {
                    if (searcher == null)
                        searcher = new IndexSearcher(ServerMapPath);

                    // With a null query this call fails, the failure is logged, and oHits stays
                    // null.
                    oHits = searcher.Search(query);
                }
                catch (Exception e)
                {
                    log.Fatal(e.Message);
                }

                List<SNFramework.Net.SNFramework.DomainServices.InputModels.SearchItemInputModel> oList = new List<SNFramework.Net.SNFramework.DomainServices.InputModels.SearchItemInputModel>();

                // Any failure above gives the caller an empty list instead of an exception.
                if (oHits == null)
                    return oList;

                // Every hit is returned, in the order Lucene ranks them.
                for (int i = 0; i < oHits.Length(); i++)
                {
                    Document doc = oHits.Doc(i);
                    SNFramework.Net.SNFramework.DomainServices.InputModels.SearchItemInputModel oItem = new SNFramework.Net.SNFramework.DomainServices.InputModels.SearchItemInputModel();
               
                    Double CoordX = Double.Parse(doc.Get("CoordX"));
                    Double CoordY = Double.Parse(doc.Get("CoordY"));
                    Double CoordZ = Double.Parse(doc.Get("CoordZ"));
                    // The name comes from the stored raw_text field, because "text" isn't stored.
                    string NameLocation = doc.Get("raw_text");
                    oItem.CoordX = CoordX;
                    oItem.CoordY = CoordY;
                    oItem.CoordZ = CoordZ;
                    oItem.NameLocation = NameLocation;
                    oList.Add(oItem);
                }
                return oList;
            }
        }



    }
}
