/*
 * Gives GuiResources a public parameterless constructor whose body runs no setup.
 */
namespace DSS.GUIResourceLib
{
    public partial class GuiResources
    {
        public GuiResources()
        {
        }
    }
}
