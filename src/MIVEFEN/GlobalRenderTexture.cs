/*
 * Creates, binds and frees square render textures on demand, with one slot per configured entry.
 * Callers pass a slot index to PrepareRT or ReleaseRT on the static instance. Both check the
 * slot's initialized flag, so repeated calls create or release at most once. Each
 * RenderTextureData owns its texture, points its camera at it and shows it through every listed
 * RawImage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace MIVEFEN
{
    public class GlobalRenderTexture : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is only usable after this component has awoken; a later instance
        /// replaces an earlier one.
        /// </summary>
        public static GlobalRenderTexture instance;
        public RenderTextureData[] renderTextures;

        void Awake()
        {
            instance = this;
        }

        internal void PrepareRT(int index)
        {
            RenderTextureData data = renderTextures[index];
            if (!data.initialized)
            {
                data.Initialize();
            }
        }

        internal void ReleaseRT(int index)
        {
            RenderTextureData data = renderTextures[index];
            if (data.initialized)
            {
                data.Release();
            }
        }
    }

    [System.Serializable]
    public class RenderTextureData {
        [RenderTextureTooltip]
        public RenderTexture rt;
        public Camera camera;
        public List<RawImage> images;
        public bool initialized;
        public int maxSize;

        void CreateRenderTexture()
        {
            // The side is maxSize when the screen is at least maxSize pixels tall, otherwise half
            // of it: with maxSize 1024, a 1080-high screen gets 1024 and a 720-high screen gets
            // 512.
            int size = Screen.height;
            if (size >= maxSize) {
                size = maxSize;
            }
            else {
                size = maxSize / 2;
            }

            rt = new RenderTexture(size, size, 16, RenderTextureFormat.ARGB32);
            rt.autoGenerateMips = false;
            rt.filterMode = FilterMode.Bilinear;
            rt.Create();
        }

        internal void Initialize()
        {
            CreateRenderTexture();
            BindRenderTexture();
            initialized = true;
        }

        private void BindRenderTexture()
        {
            camera.targetTexture = rt;
            int imageCount = images.Count;
            for (int i = 0; i < imageCount; i++)
            {
                images[i].texture = rt;
            }
        }

        void ReleaseRT()
        {
            rt.DiscardContents();
            rt.Release();
            rt = null;
        }

        internal void Release()
        {
            // The camera is detached before the texture is released, so it no longer targets the
            // freed texture.
            camera.targetTexture = null;
            ReleaseRT();
            initialized = false;
        }
    }
}
