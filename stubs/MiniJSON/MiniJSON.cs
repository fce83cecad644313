// Stand-in for the namespace MiniJSON (the MiniJSON parser's), which four game files import without using
// anything from it; declaring the namespace is all the import needs.
namespace MiniJSON
{
}
