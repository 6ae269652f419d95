using System;
using System.Collections;
using System.Threading;
using System.Xml;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.Core.Services;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// One site's search: loads its configuration, queries, pages through the results, reads each target
    /// page into a CompanyData, merges it through the Company service and queues a copy for the client.
    /// </summary>
    public abstract class AbstractSearchEngine
    {
        private TargetWeb targetWeb;
        private WebCatcher webCatcher = new WebCatcher();
        private NavigateHelper navigateHelper;
        private QueryHelper queryHelper;
        private TargetUrlHelper targetUrlHelper;
        private TargetPageHelper targetPageHelper;
        private PrepareHelper prepareHelper;
        private volatile bool stopping;
        internal string LastQueryString = string.Empty;

        public bool IsContinue;
        public bool IsStopByUser;
        public Queue SearchedDataQueue = Queue.Synchronized(new Queue());
        public ArrayList ThreadList = ArrayList.Synchronized(new ArrayList());
        public int BadThreadCounter;

        public event EventHandler Starting;
        public event FinishedEventHandler Finished;
        public event EventHandler StopingThread;
        public event BeforeParseTargetUrlEventHandler BeforeParseTargetUrl;

        protected AbstractSearchEngine()
        {
            // These virtual calls run before a subclass's constructor body, so overrides must not
            // rely on the subclass's fields.
            navigateHelper = CreateNavigateHelperInstance();
            queryHelper = CreateQueryHelperInstance();
            targetUrlHelper = CreateTargetUrlHelperInstance();
            targetPageHelper = CreateTargetPageHelperInstance();
            prepareHelper = CreatePrepareHelperInstance();
            navigateHelper.SearchEngine = queryHelper.SearchEngine = targetUrlHelper.SearchEngine = this;
            targetPageHelper.SearchEngine = prepareHelper.SearchEngine = this;
        }

        protected virtual TargetUrlHelper CreateTargetUrlHelperInstance() { return new TargetUrlHelper(); }
        protected virtual NavigateHelper CreateNavigateHelperInstance() { return new NavigateHelper(); }
        protected virtual QueryHelper CreateQueryHelperInstance() { return new QueryHelper(); }
        protected virtual TargetPageHelper CreateTargetPageHelperInstance() { return new TargetPageHelper(); }
        protected virtual PrepareHelper CreatePrepareHelperInstance() { return new PrepareHelper(); }

        public TargetWeb TargetWeb { get { return targetWeb; } }
        public WebCatcher WebCatcher { get { return webCatcher; } }
        public NavigateHelper NavigateHelper { get { return navigateHelper; } }
        public QueryHelper QueryHelper { get { return queryHelper; } }
        public TargetUrlHelper TargetUrlHelper { get { return targetUrlHelper; } }

        /// <summary>
        /// Loads the site's &lt;targetWeb&gt; configuration from the Configuration service.
        /// </summary>
        public void Load(Guid targetWebId)
        {
            XmlNode node = ServiceInterfaces.Configuration.GetConfigurationByTargetWebId(targetWebId);
            if (node == null)
                throw new ArgumentException("No configuration for target web " + targetWebId);
            targetWeb = new TargetWeb(node);
        }

        /// <summary>Makes the next search start from the first query, page and option again.</summary>
        public void Reset()
        {
            IsContinue = false;
            LastQueryString = string.Empty;
            navigateHelper.Reset();
            targetUrlHelper.Reset();
            if (targetWeb != null)
                targetWeb.CurrentQueryCondition.Reset();
        }

        /// <summary>Asks the running search to end; it raises Finished when it has.</summary>
        public void Stop()
        {
            if (StopingThread != null)
                StopingThread(this, EventArgs.Empty);
            stopping = true;
        }

        public void AddSearchedData(CompanyData data)
        {
            SearchedDataQueue.Enqueue(data);
        }

        /// <summary>The whole search; the host runs it on its own thread.</summary>
        internal void Run()
        {
            // Clearing the flag here means a Stop made before the thread reaches Run is lost.
            stopping = false;
            IsStopByUser = false;
            BadThreadCounter = 0;
            // ThreadList holds the threads currently inside Run; the finally block removes this
            // one.
            ThreadList.Add(Thread.CurrentThread);
            if (Starting != null)
                Starting(this, EventArgs.Empty);
            try
            {
                // When preparation fails, the search ends at once, but the finally block still
                // raises Finished.
                if (!prepareHelper.Prepare())
                    return;
                // The outer loop advances through the queries. The inner loop reads the queued
                // targets of a result page, then fetches the next page until the target URL helper
                // reports the end.
                while (!stopping && queryHelper.Query(LastQueryString))
                {
                    while (true)
                    {
                        ParseTargetUrls();
                        if (stopping || targetUrlHelper.End)
                            break;
                        targetUrlHelper.Parse(navigateHelper.GetNextPage());
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other error ends the whole search and is only counted.
                BadThreadCounter++;
            }
            finally
            {
                ThreadList.Remove(Thread.CurrentThread);
                // Load must have been called before Run, since this line dereferences targetWeb on
                // every exit.
                targetWeb.CurrentQueryCondition.Reset();
                if (Finished != null)
                    Finished(this, new FinishedEventArgs());
            }
        }

        /// <summary>
        /// True when the record lacks a field whose filter box the user ticked in the client
        /// (properties Talrevan.SearchEngine.Core.Filter.&lt;field&gt;).
        /// </summary>
        private static bool IsFilteredOut(CompanyData company)
        {
            PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            if (properties == null)
                return false;
            // A ticked filter drops the record when its field is empty, which includes DBNull. A
            // record with no first row throws, and ParseTargetUrls counts that as an error.
            foreach (string field in new string[] { "Person", "Phone", "Fax", "EmailAddress", "Web", "MobilePhone" })
                if (properties.GetProperty("Talrevan.SearchEngine.Core.Filter." + field, false) && company.Tables[0].Rows[0][field].ToString().Length == 0)
                    return true;
            return false;
        }

        /// <summary>Reads every queued target page not yet visited.</summary>
        private void ParseTargetUrls()
        {
            TargetUrlGroup group;
            // The loop ends when Dequeue gives null or a stop is requested. A stop takes effect
            // only between pages, so the page being read is finished first.
            while (!stopping && (group = targetUrlHelper.AvailableTargetUrl.Dequeue()) != null)
            {
                // A group already in the shared visited set is skipped, and the event is not
                // raised for it.
                if (!VisitedTargetUrlQueue.SingletonInstance.Add(group))
                    continue;
                if (BeforeParseTargetUrl != null)
                    BeforeParseTargetUrl(this, new BeforeParseTargetUrlEventArgs(group));
                try
                {
                    CompanyData company = targetPageHelper.Process(group);
                    if (company == null || IsFilteredOut(company))
                        continue;
                    // The record is merged before it is copied. The client receives a separate
                    // copy carrying the merge status in ExtendedProperties["Status"].
                    int status = ServiceInterfaces.Company.Merge(company);
                    CompanyData copy = (CompanyData)company.Copy();
                    copy.ExtendedProperties["Status"] = status;
                    AddSearchedData(copy);
                }
                catch (ThreadAbortException)
                {
                    // Rethrowing keeps an abort out of the error count below, so it ends Run
                    // through its own handler.
                    throw;
                }
                catch (Exception)
                {
                    BadThreadCounter++;
                }
            }
        }
    }
}
