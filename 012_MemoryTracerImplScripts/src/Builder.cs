/*
 * Wires one SceneController, carrying texture, material and mesh plugins that share a single
 * IdCreator, into the SceneInjector and LeakViewBehaviour found among this object's children.
 */
using UnityEngine;
using MemoryTracer.Impl.Scripts.Plugins;
using MemoryTracer.Impl.Scripts.View;

namespace MemoryTracer.Impl.Scripts
{
    public class Builder : MonoBehaviour
    {
        void Awake()
        {
            var controller = BuildController();

            // Awake runs before any Update, so both behaviours hold the controller before they
            // first use it.
            GetComponentInChildren<SceneInjector>().sceneContoller = controller;
            GetComponentInChildren<LeakViewBehaviour>().sceneContoller = controller;


        }

        private ISceneContoller BuildController()
        {
            var id_creator = new IdCreator();
            return new SceneController(
                new IComponentPlugin[]{
                    new TextureComponentPlugin(id_creator),
                    new MaterialComponentPlugin(id_creator),
                    new MeshComponentPlugin(id_creator)
                }
            );
        }

    }
}
