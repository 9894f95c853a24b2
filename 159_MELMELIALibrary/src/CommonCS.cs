// The data access files import the old root namespace of commoncs; no type of it is used here.
namespace CommonCS
{
}
