/*
 * Wraps a Unity Texture with Bind, which signals completion through a callback, along with Unbind
 * and disposal.
 */
using System;
using UnityEngine;

namespace CyraVex.Core.Models.Video.Contracts.Data
{
    public interface IVideoTexture : IDisposable
    {
        Texture Texture { get; }

        void Bind(Action done);

        void Unbind();
    }
}
