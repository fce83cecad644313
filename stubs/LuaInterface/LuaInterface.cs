// Stand-in for the namespace LuaInterface (the LuaInterface scripting library's), which a game file imports
// without using anything from it; declaring the namespace is all the import needs.
namespace LuaInterface
{
}
