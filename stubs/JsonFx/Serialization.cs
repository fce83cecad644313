// Stand-in for the JsonFx namespace JsonFx.Serialization, which a game file imports without using anything
// from it; declaring the namespace is all the import needs.
namespace JsonFx.Serialization
{
}
