/*
 * Exposes one instance of each of four window commands as static readonly fields. Every use of a
 * CommandHelper field returns the same object, which is created once when the class is first
 * touched.
 */
using Converter4Video.ViewModel.Commands;

namespace Converter4Video.Helper
{
    public static class CommandHelper
    {
        public static readonly CloseApplicationCommand CloseApplication = new CloseApplicationCommand();
        /// <summary>
        /// The type is written with its full name because it lives in AbDefault.ViewModel.Commands,
        /// not in the imported namespace.
        /// </summary>
        public static readonly AbDefault.ViewModel.Commands.ShowApplicationCommand ShowApplication = new AbDefault.ViewModel.Commands.ShowApplicationCommand();
        public static readonly MinimizeApplicationCommand MinimizeApplication = new MinimizeApplicationCommand();
        public static readonly ToggleApplicationSizeCommand ToggleApplication = new ToggleApplicationSizeCommand();
    }
}
