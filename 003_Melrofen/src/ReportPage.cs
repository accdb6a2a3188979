/// <summary>
/// The side a difference belongs to; Original must stay 0, as PageReportWriter tests it against
/// default(ReportPage).
/// </summary>
internal enum ReportPage
{
    Original,
    Modified,
}
