using System.Linq;
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
    /// <summary>
    /// Attached to each tracked object so its OnDestroy can report the destroy to the controller.
    /// </summary>
    public class ScenePlugin : MonoBehaviour, IScenePlugin
    {
        private string _name;

        public ISceneContoller Controller { get; set; }

        public ScenePlugin()
        {
            Controller = null;
        }

        /// <summary>
        /// Caches the key at Awake so a later rename does not change the key used on destroy. The
        /// instance id keeps objects that share a name apart.
        /// </summary>
        public void Awake()
        {
            _name = gameObject.name + ":" + gameObject.GetInstanceID();
            SafeController();
        }

        private void SafeController()
        {
            // GetComponent with an interface type finds any component implementing it; with none,
            // the controller stays null.
            if (Controller == null)
            {
                var objs = UnityEngine.Object.FindObjectsOfType<GameObject>();
                // With no objects at all the controller stays null and OnDestroy silently does
                // nothing.
                if (!objs.Any())
                    return;
                var controllerObj = objs
                    .FirstOrDefault(f => f != null && f.GetComponent<ISceneContoller>() != null);
                if (controllerObj != null)
                    Controller = controllerObj.GetComponent<ISceneContoller>();
            }
        }

        public string GameObjectId
        {
            get
            {

                if (string.IsNullOrEmpty(_name)) _name = gameObject.name + ":" + gameObject.GetInstanceID();
                return _name;
            }
        }


        /// <summary>
        /// Looks the controller up again because one added outside TryInject starts with Controller
        /// null.
        /// </summary>
        void OnDestroy()
        {
            SafeController();
            if (Controller == null)
                return;
            Controller.GameObjectDestroyed(GameObjectId);
        }
    }
}
