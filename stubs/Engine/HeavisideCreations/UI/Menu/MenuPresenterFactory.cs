// Stand-in for the HeavisideCreations studio framework, which can't be had here: the menu presenter factory.
using HeavisideCreations.Sts;
using UnityEngine;

namespace HeavisideCreations.UI.Menu
{
    public static class MenuPresenterFactory
    {
        /// <summary>
        /// A presenter over the view: Up and Down move the focus, repeating every
        /// repeatIntervalFrames after being held for repeatDelayFrames; OK decides the focused
        /// item and Cancel cancels. Enter hands its args to the node source, then enters the
        /// view. The presenter takes input through an object of its own made under inputParent;
        /// the callers give no inputObject.
        /// </summary>
        public static IMenuPresenter CreateMenuPresenter(
            int repeatDelayFrames,
            int repeatIntervalFrames,
            IMenuView view,
            ISink nodeSource,
            GameObject inputObject,
            Transform inputParent)
        {
            return new MenuPresenter(repeatDelayFrames, repeatIntervalFrames, view, nodeSource, inputParent);
        }
    }
}
