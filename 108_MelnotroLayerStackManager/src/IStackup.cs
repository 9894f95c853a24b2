namespace Melnotro.LayerStackManager
{
}
