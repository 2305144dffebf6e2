// The launcher's worker namespace, which Launcher.cs imports; nothing in it is used here.
namespace MelroLor.Worker
{
}
