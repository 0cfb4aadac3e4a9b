using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace MemoryTracer.Impl.Scripts
{
    public class SceneController : ISceneContoller
    {
        private readonly List<IComponentPlugin> _plugins;
        public List<IComponent> PossibleLeaks { get; private set; }


        /// <summary>
        /// Maps a GameObjectId to the assets seen on that object; entries move to CheckList when
        /// the object is destroyed.
        /// </summary>
        private readonly IDictionary<string, ICollection<IComponent>> ComponentMap =
            new Dictionary<string, ICollection<IComponent>>();
        private readonly List<IComponent> CheckList = new List<IComponent>();

        public SceneController(IEnumerable<IComponentPlugin> plugins)
        {
            _plugins = new List<IComponentPlugin>(plugins);
            PossibleLeaks = new List<IComponent>();
        }

        public void CheckMemory()
        {
            // Runs every frame over the whole CheckList; an asset still alive is added to
            // PossibleLeaks once.
            foreach (var item in CheckList)
            {
                // Unity's overloaded != treats a destroyed Object as null, so only assets still in
                // memory count.
                if (item.Object != null && !PossibleLeaks.Contains(item))
                    PossibleLeaks.Add(item);
            }
        }

        public void GameObjectDestroyed(string name)
        {
            // A name that was never remembered, e.g. an object with no tracked assets, adds nothing.
            if (ComponentMap.TryGetValue(name, out var components))
                CheckList.AddRange(components);
            ComponentMap.Remove(name);
        }

        public void TryInject()
        {
            // Scans every active object each call; RememberComponent keeps repeated scans from
            // adding duplicates.
            var objs = UnityEngine.Object.FindObjectsOfType<GameObject>();
            foreach (var obj in objs)
            {
                var correspondingComponents = new List<IComponent>();
                foreach (var plugin in _plugins)
                {
                    if (plugin.HasComponent(obj))
                        correspondingComponents.Add(plugin.GetComponentToObserve(obj));
                }

                if (correspondingComponents.Any())
                {
                    var scenePlugin = obj.GetComponent<ScenePlugin>();
                    if (scenePlugin == null)
                    {
                        // Awake has searched the scene and found no controller; setting it here
                        // lets OnDestroy skip the search in SafeController.
                        scenePlugin = obj.AddComponent<ScenePlugin>();
                        scenePlugin.Controller = this;
                    }
                    // Keyed by object name and instance id, so objects sharing a name keep
                    // their own entries.
                    var key = scenePlugin.GameObjectId;
                    correspondingComponents.ForEach(c => RememberComponent(key, c));

                }
            }
        }

        private void RememberComponent(string name, IComponent component)
        {
            if (!ComponentMap.ContainsKey(name))
            {
                ComponentMap[name] = new List<IComponent>();
            }
            // Each scan makes a fresh LeakComponent, so the same asset is matched by its id.
            if (!ComponentMap[name].Any(c => c.Name == component.Name))
            {
                ComponentMap[name].Add(component);
            }
        }
    }

}
