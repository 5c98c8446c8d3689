/*
 * Stores one load assignment: a load case name and three values, Pz, Mx and My. There are two
 * equality paths. Equals(object) with GetHashCode requires the same runtime type, while IsEqual
 * accepts any PointLoadAssignment, subclasses included. Both compare LoadCase with case-sensitive
 * string equality and the numbers with double.Equals.
 */
#region Using Directives

using System;

#endregion

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities {
    public class PointLoadAssignment {
        private string loadCase;
        private double pz;
        private double mx;
        private double my;

        public PointLoadAssignment(PointLoadAssignment other) {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            this.LoadCase = other.LoadCase;
            this.Pz = other.Pz;
            this.Mx = other.Mx;
            this.My = other.My;
        }
        public PointLoadAssignment() {
        }

        public string LoadCase { get => loadCase; set => loadCase = value; }
        public double Pz { get => pz; set => pz = value; }
        public double Mx { get => mx; set => mx = value; }
        public double My { get => my; set => my = value; }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((PointLoadAssignment)obj);
        }
        /// <summary>
        /// Unlike Equals(object), this skips the type check, so a PointLoadAssignmentMetadata and a
        /// plain assignment with the same values compare equal here. double.Equals treats two NaN
        /// values as equal, unlike ==.
        /// </summary>
        public bool IsEqual(PointLoadAssignment other) {
            if (other == null) return false;
            return
                string.Equals(this.LoadCase, other.LoadCase) &&
                this.Pz.Equals(other.Pz) &&
                this.Mx.Equals(other.Mx) &&
                this.My.Equals(other.My);
        }
        /// <summary>
        /// The hash combines the four fields with multiplier 397. The unchecked block lets overflow
        /// wrap instead of throwing, and a null LoadCase contributes 0.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                var hashCode = this.LoadCase != null ? this.LoadCase.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ this.Pz.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Mx.GetHashCode();
                hashCode = (hashCode * 397) ^ this.My.GetHashCode();
                return hashCode;
            }
        }
        /// <summary>
        /// There is no null check, because Equals(object) has already rejected null and other
        /// types.
        /// </summary>
        protected bool Equals(PointLoadAssignment other) {
            return
                string.Equals(this.LoadCase, other.LoadCase) &&
                this.Pz.Equals(other.Pz) &&
                this.Mx.Equals(other.Mx) &&
                this.My.Equals(other.My);
        }
    }
}
