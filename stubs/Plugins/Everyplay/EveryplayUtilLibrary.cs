// Stand-in for the Everyplay SDK's EveryplayUtilLibrary namespace, which GamePlayController names in a using and takes nothing from.
namespace EveryplayUtilLibrary
{
}
