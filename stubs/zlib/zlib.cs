// Stand-in for the namespace ComponentAce.Compression.Libs.zlib (the zlib.net library's), which a game file
// imports without using anything from it; declaring the namespace is all the import needs.
namespace ComponentAce.Compression.Libs.zlib
{
}
