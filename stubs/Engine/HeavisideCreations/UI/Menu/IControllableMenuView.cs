// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu view made by MenuViewFactory.
using System;

namespace HeavisideCreations.UI.Menu
{
    public interface IControllableMenuView : IMenuView, IDisposable
    {
    }
}
