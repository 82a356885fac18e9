/*
 * Declares an empty public class with no members in the report namespace.
 */
namespace Ixrivex.SelvaVan.Report
{
    public class ReportBindings
    {
    }
}
