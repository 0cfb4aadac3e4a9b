/*
 * Each frame, adds one UI Text line under GroupView for every possible leak whose id has not been
 * shown yet. _componentsShown remembers the shown ids, so each leak appears once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MemoryTracer.Impl.Scripts.View
{
    public class LeakViewBehaviour : MonoBehaviour
    {
        [SerializeField] private GameObject GroupView;
        [SerializeField] private Font Font;
        public ISceneContoller sceneContoller { get; set; }
        private HashSet<string> _componentsShown = new HashSet<string>();

        void Update()
        {
            // Where is lazy, so AddLeaks adds to _componentsShown while this query runs. That is
            // fine because the loop enumerates PossibleLeaks, not the set.
            var newLeaks = sceneContoller.PossibleLeaks
                .Where(c => !_componentsShown.Contains(c.Name));
            AddLeaks(newLeaks);
        }

        private void AddLeaks(IEnumerable<IComponent> newleaks)
        {
            foreach (var item in newleaks)
            {
                AddLeaks(item);
            }
        }

        private void AddLeaks(IComponent leak)
        {
            var name = leak.Name;
            var leakGo = new GameObject(string.Format("Leak:{0}", name));
            var text = leakGo.AddComponent<Text>();
            text.font = Font;
            text.text = string.Format("{0}:{1}", leak.ParentId, name);
            // Passing false for worldPositionStays keeps the Text laid out relative to GroupView
            // rather than at its old world position.
            leakGo.transform.SetParent(GroupView.transform, false);
            _componentsShown.Add(leak.Name);
        }
    }

}
