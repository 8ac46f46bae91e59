// Stand-in for UnityEngine.MonoBehaviour of the Unity engine, which can't be had here.
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A scripted component. The engine calls its private Awake once the object is active, and
    /// its Update every frame while its object is active (see <see cref="PlayerLoop"/>).
    /// </summary>
    public class MonoBehaviour : Component
    {
        #region Fields

        private const BindingFlags c_MessageFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private bool m_isAwoken;

        #endregion

        #region Methods

        internal void CallAwake()
        {
            if (m_isAwoken)
            {
                return;
            }

            m_isAwoken = true;
            SendMessage("Awake");
        }

        internal void CallUpdate()
        {
            SendMessage("Update");
        }

        private void SendMessage(string methodName)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, c_MessageFlags | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    ((System.Action)method.CreateDelegate(typeof(System.Action), this))();
                    return;
                }
            }
        }

        #endregion
    }
}
