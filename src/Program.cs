using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Google.Apis.Auth.OAuth2;
using Google.Apis.AnalyticsReporting.v4.Data;
using Google.Apis.AnalyticsReporting.v4;
using System.Management;
using GoogleAnalyticsTracker.Mvc4;
using System.Net.NetworkInformation;

namespace Daldelix
{
    static class Program
    {
        /// <summary>
        /// This field is never assigned in Main, so Tracker stays null unless code elsewhere sets
        /// it.
        /// </summary>
        private static Tracker MyTracker;

        public static Tracker Tracker
        {
            get { return Program.MyTracker; }
            private set { Program.MyTracker = value; }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            List<string> lines = new List<string>();
            try
            {
                // Creating credential for Google Analytics API calling 
                // This file is the credential for accessing the Google APIs
                var keyFile = @"YOUR_SERVICE_ACCOUNT_KEY.json";
                // The view ID is passed as given; the request expects the numeric view ID, with no
                // "ga:" prefix.
                var ViewID = "YOUR_VIEW_ID";
                                       
                // Important: Paste your own file path that downloaded above.
                GoogleCredential credential;
                // The key file path is relative, so it is resolved against the working directory,
                // not the executable's folder.
                using (var stream = new FileStream(keyFile, FileMode.Open, FileAccess.Read))
                {
                    // Adding required scopes
                    string[] scopes = { AnalyticsReportingService.Scope.AnalyticsReadonly };
                    // The credential is built while the stream is open; the stream can close
                    // afterwards because the key has already been read into the credential.
                    credential = GoogleCredential.FromStream(stream).CreateScoped(scopes);
                }
                // Create Analytics service.
                var svc = new AnalyticsReportingService(new Google.Apis.Services.BaseClientService.Initializer()
                {

                    HttpClientInitializer = credential
                });


                // View ID: for ex: ga:111111. receive this value when you make request graphically
                // in: https://developers.google.com/analytics/devguides/reporting/core/v4/rest/v4/reports/batchGet#dateRange

                // Create the DateRange object.
                // Datum des 1. Accountanlegens
                DateRange dateRange = new DateRange() { StartDate = "2017-07-01", EndDate = "2020-07-31" };

                // Create the Metrics object.
                Metric pageViews = new Metric { Expression = "ga:pageviews", Alias = "Sessions" };


                //Create the Dimensions object.
                Dimension date = new Dimension { Name = "ga:date" };

                // Create the ReportRequest object.
                ReportRequest reportRequest = new ReportRequest
                {
                    DateRanges = new List<DateRange>() { dateRange },
                    Dimensions = new List<Dimension>() { date },
                    Metrics = new List<Metric>() { pageViews },
                    ViewId = ViewID,
                    PageSize = 100000
                };

                // Create the GetReportsRequest object.
                GetReportsRequest getReport = new GetReportsRequest() { ReportRequests = new List<ReportRequest>() { reportRequest } };

                //Call the Analytics Service.
                ReportsResource.BatchGetRequest getReportsBatch = svc.Reports.BatchGet(getReport);
                // Only the first page of rows comes back from this single call; PageSize is the API's
                // maximum, so every day of the range comes in that one page.
                GetReportsResponse response = getReportsBatch.Execute();

                //prints the row types (Date, Sessions)
                //"Data" is always at position 0, because only one report was requested
                foreach (ReportRow row in response.Reports.First().Data.Rows)
                {                 
                    //prints Date and Sessions for the ongoing tested day  
                    string line = string.Join(", ", row.Dimensions) + "   " + string.Join(", ", row.Metrics.First().Values);
                    Console.WriteLine(line);
                    lines.Add(line);
                }                 
            }

            catch (System.Exception e)
            {
                // Every failure here, including a missing key file, a bad view ID or a network
                // error, is printed and then falls through, so the window still opens after the
                // keypress.
                Console.WriteLine(e.ToString());
            }
            // For testing purposes
            Console.ReadLine();
            
            //Fenster zur Anzeige der formatierten Analytics Rows
            Application.EnableVisualStyles();
            // This must run before the first window is created, or Windows Forms throws an
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(lines));
        }
    }
}
