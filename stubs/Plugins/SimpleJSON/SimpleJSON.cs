// Stand-in for the SimpleJSON library's namespace, which ST_BillingManager names in a using and takes nothing from.
namespace SimpleJSON
{
}
