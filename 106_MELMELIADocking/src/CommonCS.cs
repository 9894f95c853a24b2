// Docking.cs imports the old root namespace of commoncs; no type of it is used here.
namespace CommonCS
{
}
