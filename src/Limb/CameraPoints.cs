/*
 * Places the RigidCamera at one of three scene markers on Awake, chosen by the point id that
 * GameManager keeps in LimbCameraPoint. The constants are the values other code stores there. Any
 * value not matching them, including 0, falls back to the paradise point. Only the camera's
 * position is changed, so its rotation and any later camera movement are left alone.
 */
using UnityEngine;
using Other;

namespace Limb
{
    public class CameraPoints : MonoBehaviour
    {
        /// <summary>
        /// Ids compared against GameManager.Instance.LimbCameraPoint.
        /// </summary>
        public const int Paradise = 1;
        public const int Hell = 2;
        public const int Select = 3;

        public RigidCamera RigidCamera;

        public Transform ParadisePoint;
        public Transform HellPoint;
        public Transform SelectPoint;

        private void Awake()
        {
            switch (GameManager.Instance.LimbCameraPoint)
            {
                case Paradise:
                    ToParadise();
                    break;

                case Hell:
                    ToHell();
                    break;

                case Select:
                    ToSelect();
                    break;

                default:
                    ToParadise();
                    break;
            }
        }

        private void ToParadise()
        {
            RigidCamera.transform.position = ParadisePoint.position;
        }

        private void ToHell()
        {
            RigidCamera.transform.position = HellPoint.position;
        }

        private void ToSelect()
        {
            RigidCamera.transform.position = SelectPoint.position;
        }
    }
}
