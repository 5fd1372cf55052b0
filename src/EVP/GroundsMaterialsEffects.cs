/*
 * Maps physics materials to ground behaviour. Each GroundMaterial ties a PhysicMaterial to a marks
 * renderer, a particle emitter, a surface type, grip and drag, and GroundMaterialManager finds the
 * entry for a given material.
 */
namespace EVP
{
    using System;
    using UnityEngine;

    [Serializable]
    public class GroundMaterial
    {
        public PhysicMaterial physicMaterial;

        public TireMarksRenderer marksRenderer;

        public TireParticleEmitter particleEmitter;

        public SurfaceType surfaceType;
        public float grip = 1f;
        public float drag = 0.1f;

        public enum SurfaceType
        {
            Hard,
            Soft
        }
    }


    public class GroundMaterialManager : MonoBehaviour
    {
        public GroundMaterial[] groundMaterials = new GroundMaterial[0];


        /// <summary>
        /// A linear search that returns the first entry whose material matches by reference, or
        /// null when none matches.
        /// </summary>
        public GroundMaterial GetGroundMaterial(PhysicMaterial physicMaterial)
        {
            for (int i = 0, im = this.groundMaterials.Length; i < im; i++)
            {
                if (this.groundMaterials[i].physicMaterial == physicMaterial)
                    return this.groundMaterials[i];
            }
            return null;
        }
    }
}
