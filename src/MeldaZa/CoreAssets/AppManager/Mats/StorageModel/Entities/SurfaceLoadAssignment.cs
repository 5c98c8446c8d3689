/*
 * Links a load case name to a Wz value, with an empty constructor and a copy constructor that
 * rejects null and copies both properties.
 */
using System;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class SurfaceLoadAssignment
    {
        public SurfaceLoadAssignment()
        { }

        public SurfaceLoadAssignment(SurfaceLoadAssignment other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            LoadCase = other.LoadCase;
            Wz = other.Wz;
        }

        public string LoadCase { get; set; }

        public double Wz { get; set; }
    }
}
