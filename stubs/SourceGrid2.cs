// Stand-in for the SourceGrid2 grid library, which no package registry serves. The program's files
// name its namespaces in using directives but use none of its types, so it declares the two
// namespaces and nothing else.
namespace SourceGrid2
{
}

namespace SourceGrid2.Types
{
}
