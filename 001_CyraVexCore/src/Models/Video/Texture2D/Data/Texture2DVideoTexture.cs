/*
 * Wraps a Unity Texture2D as an IVideoTexture. Unbind and Dispose do nothing, so the wrapped
 * texture is never destroyed through this class.
 */
using CyraVex.Core.Models.Video.Contracts.Data;
using System;
using UnityEngine;

namespace CyraVex.Core.Models.Video.Texture2D.Data
{
    public class Texture2DVideoTexture : IVideoTexture
    {
        public Texture2DVideoTexture(UnityEngine.Texture2D texture)
        {
            Texture = texture;
        }

        public Texture Texture { get; private set; }

        /// <summary>
        /// Calls done synchronously, before Bind returns.
        /// </summary>
        public void Bind(Action done)
        {
            done();
        }

        public void Dispose()
        {

        }

        public void Unbind()
        {

        }
    }
}
