// Namespaces that scripts import before the types that live there are joined.
namespace DangerousSports.GameButton
{
}

namespace BravomexFB
{
}
