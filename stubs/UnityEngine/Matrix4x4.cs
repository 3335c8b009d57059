// Stand-in for UnityEngine.Matrix4x4 (Unity's engine is not available here): Unity's conventions, plain arithmetic.
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this matrix has no single-index indexer, determinant or transpose, so elements
    /// are reached by row and column only.
    /// </summary>
    public struct Matrix4x4
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        // Fields are laid out column by column, so element (row, column) sits at row + column * 4.
        public float this[int row, int column]
        {
            get => Unsafe.Add(ref m00, Index(row, column));
            set => Unsafe.Add(ref m00, Index(row, column)) = value;
        }

        private static int Index(int row, int column)
        {
            if ((uint)row > 3 || (uint)column > 3)
            {
                throw new IndexOutOfRangeException("Invalid matrix index!");
            }
            return row + column * 4;
        }

        public static Matrix4x4 zero => new Matrix4x4();
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 r = zero;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i, j] = Vector4.Dot(a.GetRow(i), b.GetColumn(j));
                }
            }
            return r;
        }

        public static Vector4 operator *(Matrix4x4 m, Vector4 v)
        {
            return new Vector4(Vector4.Dot(m.GetRow(0), v), Vector4.Dot(m.GetRow(1), v), Vector4.Dot(m.GetRow(2), v), Vector4.Dot(m.GetRow(3), v));
        }

        public Vector4 GetColumn(int index) => new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
        public Vector4 GetRow(int index) => new Vector4(this[index, 0], this[index, 1], this[index, 2], this[index, 3]);

        public void SetColumn(int index, Vector4 c)
        {
            this[0, index] = c.x;
            this[1, index] = c.y;
            this[2, index] = c.z;
            this[3, index] = c.w;
        }

        public void SetRow(int index, Vector4 r)
        {
            this[index, 0] = r.x;
            this[index, 1] = r.y;
            this[index, 2] = r.z;
            this[index, 3] = r.w;
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 v = this * new Vector4(p.x, p.y, p.z, 1f);
            return new Vector3(v.x / v.w, v.y / v.w, v.z / v.w);
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return this * new Vector4(p.x, p.y, p.z, 1f);
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return this * new Vector4(v.x, v.y, v.z, 0f);
        }

        // Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero.
        public Matrix4x4 inverse
        {
            get
            {
                Matrix4x4 a = this;
                Matrix4x4 r = identity;
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int i = c + 1; i < 4; i++)
                    {
                        if (Math.Abs(a[i, c]) > Math.Abs(a[p, c]))
                        {
                            p = i;
                        }
                    }
                    if (a[p, c] == 0f)
                    {
                        return zero;
                    }
                    Vector4 t = a.GetRow(p);
                    a.SetRow(p, a.GetRow(c));
                    a.SetRow(c, t);
                    t = r.GetRow(p);
                    r.SetRow(p, r.GetRow(c));
                    r.SetRow(c, t);
                    float s = 1f / a[c, c];
                    a.SetRow(c, a.GetRow(c) * s);
                    r.SetRow(c, r.GetRow(c) * s);
                    for (int i = 0; i < 4; i++)
                    {
                        if (i != c)
                        {
                            float f = a[i, c];
                            a.SetRow(i, a.GetRow(i) - a.GetRow(c) * f);
                            r.SetRow(i, r.GetRow(i) - r.GetRow(c) * f);
                        }
                    }
                }
                return r;
            }
        }

        public Quaternion rotation => Quaternion.LookRotation(GetColumn(2), GetColumn(1));

        public Vector3 lossyScale => new Vector3(((Vector3)GetColumn(0)).magnitude, ((Vector3)GetColumn(1)).magnitude, ((Vector3)GetColumn(2)).magnitude);

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = Rotate(q);
            m.SetColumn(0, m.GetColumn(0) * s.x);
            m.SetColumn(1, m.GetColumn(1) * s.y);
            m.SetColumn(2, m.GetColumn(2) * s.z);
            m.SetColumn(3, new Vector4(pos.x, pos.y, pos.z, 1f));
            return m;
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            Matrix4x4 m = identity;
            m.m00 = 1f - 2f * (q.y * q.y + q.z * q.z);
            m.m01 = 2f * (q.x * q.y - q.w * q.z);
            m.m02 = 2f * (q.x * q.z + q.w * q.y);
            m.m10 = 2f * (q.x * q.y + q.w * q.z);
            m.m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
            m.m12 = 2f * (q.y * q.z - q.w * q.x);
            m.m20 = 2f * (q.x * q.z - q.w * q.y);
            m.m21 = 2f * (q.y * q.z + q.w * q.x);
            m.m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
            return m;
        }

        public static Matrix4x4 Scale(Vector3 v)
        {
            return new Matrix4x4 { m00 = v.x, m11 = v.y, m22 = v.z, m33 = 1f };
        }

        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1f / Mathf.Tan(fov * Mathf.Deg2Rad * 0.5f);
            float nf = 1f / (zNear - zFar);
            return new Matrix4x4 { m00 = f / aspect, m11 = f, m22 = (zFar + zNear) * nf, m23 = 2f * zFar * zNear * nf, m32 = -1f };
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n", this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
            }
            return sb.ToString();
        }
    }
}
