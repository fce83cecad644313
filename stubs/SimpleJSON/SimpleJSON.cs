// Stand-in for the namespace SimpleJSON (the SimpleJSON parser's), which a game file imports without using
// anything from it; declaring the namespace is all the import needs.
namespace SimpleJSON
{
}
