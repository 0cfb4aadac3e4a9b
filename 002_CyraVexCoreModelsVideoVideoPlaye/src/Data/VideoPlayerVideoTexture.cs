/*
 * Wraps a Unity VideoPlayer so that it renders into its own RenderTexture, exposed as Texture.
 * Binds are counted so playback runs while at least one caller is bound and pauses when the last
 * one unbinds. Dispose destroys the texture and the player's GameObject.
 */
using System;
using CyraVex.Core.Models.Video.Contracts.Data;
using UnityEngine;

namespace CyraVex.Core.Models.Video.VideoPlayer.Data
{
    public class VideoPlayerVideoTexture : IVideoTexture
    {
        private readonly UnityEngine.Video.VideoPlayer _player;
        private int _binding;

        public VideoPlayerVideoTexture(UnityEngine.Video.VideoPlayer player)
        {
            _player = player;
            // The size is read once here, so it reflects the player's state at the moment the
            // wrapper is built.
            var renderTexture = new RenderTexture((int) _player.width, (int) _player.height, 1);
            player.targetTexture = renderTexture;
            Texture = renderTexture;
        }

        public Texture Texture { get; private set; }

        public void Bind(Action done)
        {
            // Only the first bind, with the count at 0, starts playback. Two binds call Play once
            // and leave the count at 2.
            if (_binding < 1)
            {
                _player.Play();
            }
            _binding++;
            done();
        }

        public void Dispose()
        {
            UnityEngine.Object.Destroy(Texture);
            UnityEngine.Object.Destroy(_player.gameObject);
        }

        public void Unbind()
        {
            _binding--;
            // Going from 2 to 1 keeps the video playing, and going from 1 to 0 pauses it.
            if (_binding < 1)
            {
                _player.Pause();
            }
        }
    }
}
