// Stands in for UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (this is MonoBehaviour) UnityHost.Refresh((MonoBehaviour)this);
            }
        }
    }
}
