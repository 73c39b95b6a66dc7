// Stand-ins for two plug-in namespaces the game names in `using` and uses nothing from.
namespace PG { }

namespace SavingSystem { }
