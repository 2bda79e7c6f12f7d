/*
 * Pixelates the camera image by passing a block count and a block size to the shader and blitting
 * source to destination. It can then redraw the layers in excludeLayers on top through a hidden
 * helper camera, so those layers stay sharp. The helper is found by name or created once, then
 * matched to this camera's transform and settings every frame before it renders.
 */
using UnityEngine;

namespace Assets.Pixelation.Scripts
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Color Adjustments/Pixelation")]
    public class Pixelation : Example.Scripts.ImageEffectBase
    {
        GameObject tmpCam = null;
        private Camera _camera;

        [Range(64.0f, 512.0f)]
        public float BlockCount = 128.0f;

        public LayerMask excludeLayers = 0;


        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // The vertical count follows the main camera's aspect so blocks stay square: 128
            // blocks across at 16:9 gives 72 rows, and block size is then 1/128 by 1/72.
            var blockCount = new Vector2(BlockCount, BlockCount / Camera.main.aspect);
            var blockSize = new Vector2(1.0f / blockCount.x, 1.0f / blockCount.y);

            material.SetVector("BlockCount", blockCount);
            material.SetVector("BlockSize", blockSize);

            Graphics.Blit(source, destination, material);

            //layer mask
            Camera tmpcam = null;
            if (excludeLayers.value != 0)
            {
                tmpcam = GetTmpCam();
            }

            if (tmpcam != null && excludeLayers.value != 0)
            {
                // Rendering into the already pixelated destination without clearing draws only the
                // excluded layers over it.
                tmpcam.targetTexture = destination;
                tmpcam.cullingMask = excludeLayers;
                tmpcam.Render();
            }
        }


        private Camera GetTmpCam()
        {
            if (tmpCam == null)
            {
                if (_camera == null)
                {
                    _camera = GetComponent<Camera>();
                }

                var tmpCamName = "_" + _camera.name + "_PixelationTmpCam";
                var cam = GameObject.Find(tmpCamName);

                if (null == cam)
                {
                    tmpCam = new GameObject(tmpCamName, typeof(Camera));
                }
                else
                {
                    tmpCam = cam;
                }
            }
            tmpCam.hideFlags = HideFlags.DontSave;
            tmpCam.transform.position = _camera.transform.position;
            tmpCam.transform.rotation = _camera.transform.rotation;
            tmpCam.transform.localScale = _camera.transform.localScale;
            tmpCam.GetComponent<Camera>().CopyFrom(_camera);
            // Disabled so it renders only through the explicit Render call, and the Nothing clear
            // flag keeps the pixelated image underneath.
            tmpCam.GetComponent<Camera>().enabled = false;
            tmpCam.GetComponent<Camera>().depthTextureMode = DepthTextureMode.None;
            tmpCam.GetComponent<Camera>().clearFlags = CameraClearFlags.Nothing;

            return tmpCam.GetComponent<Camera>();
        }


    }
}
