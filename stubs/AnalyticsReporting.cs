// Stand-in for the package Google.Apis.AnalyticsReporting.v4, which NuGet here does not serve, and for the
// server behind it: a view's page views are read from <ViewId>.txt in the working directory, one line per
// page view holding its date as yyyy-MM-dd.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.Apis.AnalyticsReporting.v4.Data;
using Google.Apis.Services;

namespace Google.Apis.AnalyticsReporting.v4
{
    public class AnalyticsReportingService
    {
        /// <summary>
        /// This stub ignores the initializer, while the real service uses its credentials to
        /// authorize each request.
        /// </summary>
        public AnalyticsReportingService(BaseClientService.Initializer initializer)
        {
            Reports = new ReportsResource();
        }

        public ReportsResource Reports { get; private set; }

        public static class Scope
        {
            public const string AnalyticsReadonly = "https://www.googleapis.com/auth/analytics.readonly";
        }
    }

    public class ReportsResource
    {
        public BatchGetRequest BatchGet(GetReportsRequest body)
        {
            return new BatchGetRequest { Body = body };
        }

        public class BatchGetRequest
        {
            internal GetReportsRequest Body;

            // Each request's days in its date range, ends included, that have page views, in date order;
            // at most PageSize of them, 1000 where the request sets none.
            public GetReportsResponse Execute()
            {
                return new GetReportsResponse
                {
                    Reports = Body.ReportRequests.Select(request =>
                    {
                        // Only the first date range counts here, while the Reporting API returns
                        // one set of values per date range.
                        DateRange range = request.DateRanges.First();
                        // The requested dimensions and metrics are ignored here: each row is a day
                        // with its line count, whereas the API returns what the request names.
                        List<ReportRow> rows = File.ReadAllLines(request.ViewId + ".txt")
                            .Where(day => string.CompareOrdinal(day, range.StartDate) >= 0 && string.CompareOrdinal(day, range.EndDate) <= 0)
                            .GroupBy(day => day)
                            .OrderBy(days => days.Key)
                            .Take(request.PageSize ?? 1000)
                            .Select(days => new ReportRow
                            {
                                Dimensions = new List<string> { days.Key.Replace("-", "") },
                                Metrics = new List<DateRangeValues> { new DateRangeValues { Values = new List<string> { days.Count().ToString() } } }
                            })
                            .ToList();
                        return new Report { Data = new ReportData { Rows = rows } };
                    }).ToList()
                };
            }
        }
    }
}

namespace Google.Apis.AnalyticsReporting.v4.Data
{
    public class DateRange { public string StartDate { get; set; } public string EndDate { get; set; } }
    public class Metric { public string Expression { get; set; } public string Alias { get; set; } }
    public class Dimension { public string Name { get; set; } }
    public class GetReportsRequest { public IList<ReportRequest> ReportRequests { get; set; } }
    public class GetReportsResponse { public IList<Report> Reports { get; set; } }
    public class Report { public ReportData Data { get; set; } }
    public class ReportData { public IList<ReportRow> Rows { get; set; } }
    public class DateRangeValues { public IList<string> Values { get; set; } }

    public class ReportRequest
    {
        public IList<DateRange> DateRanges { get; set; }
        public IList<Dimension> Dimensions { get; set; }
        public IList<Metric> Metrics { get; set; }
        public string ViewId { get; set; }
        public int? PageSize { get; set; }
    }

    public class ReportRow
    {
        public IList<string> Dimensions { get; set; }
        public IList<DateRangeValues> Metrics { get; set; }
    }
}
