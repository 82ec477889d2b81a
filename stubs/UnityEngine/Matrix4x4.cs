// Stand-in for Unity's Matrix4x4 (UnityEngine): a 4x4 transform matrix (column vectors, as Unity uses them).
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine
{
  [Serializable]
  public struct Matrix4x4
  {
    public float m00, m10, m20, m30;
    public float m01, m11, m21, m31;
    public float m02, m12, m22, m32;
    public float m03, m13, m23, m33;

    public float this[int row, int column]
    {
      get { return this[row + column * 4]; }
      set { this[row + column * 4] = value; }
    }

    public float this[int index]
    {
      get
      {
        switch (index)
        {
          case 0: return m00;
          case 1: return m10;
          case 2: return m20;
          case 3: return m30;
          case 4: return m01;
          case 5: return m11;
          case 6: return m21;
          case 7: return m31;
          case 8: return m02;
          case 9: return m12;
          case 10: return m22;
          case 11: return m32;
          case 12: return m03;
          case 13: return m13;
          case 14: return m23;
          case 15: return m33;
          default: throw new IndexOutOfRangeException("Invalid matrix index!");
        }
      }
      set
      {
        switch (index)
        {
          case 0: m00 = value; break;
          case 1: m10 = value; break;
          case 2: m20 = value; break;
          case 3: m30 = value; break;
          case 4: m01 = value; break;
          case 5: m11 = value; break;
          case 6: m21 = value; break;
          case 7: m31 = value; break;
          case 8: m02 = value; break;
          case 9: m12 = value; break;
          case 10: m22 = value; break;
          case 11: m32 = value; break;
          case 12: m03 = value; break;
          case 13: m13 = value; break;
          case 14: m23 = value; break;
          case 15: m33 = value; break;
          default: throw new IndexOutOfRangeException("Invalid matrix index!");
        }
      }
    }

    public static Matrix4x4 zero { get { return new Matrix4x4(); } }

    public static Matrix4x4 identity
    {
      get
      {
        Matrix4x4 m = new Matrix4x4();
        m.m00 = 1f;
        m.m11 = 1f;
        m.m22 = 1f;
        m.m33 = 1f;
        return m;
      }
    }

    public static Matrix4x4 Translate(Vector3 vector)
    {
      Matrix4x4 m = identity;
      m.m03 = vector.x;
      m.m13 = vector.y;
      m.m23 = vector.z;
      return m;
    }

    public static Matrix4x4 Scale(Vector3 vector)
    {
      Matrix4x4 m = new Matrix4x4();
      m.m00 = vector.x;
      m.m11 = vector.y;
      m.m22 = vector.z;
      m.m33 = 1f;
      return m;
    }

    public static Matrix4x4 Rotate(Quaternion q)
    {
      float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
      float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
      float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
      float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
      Matrix4x4 m;
      m.m00 = 1f - (yy + zz); m.m10 = xy + wz; m.m20 = xz - wy; m.m30 = 0f;
      m.m01 = xy - wz; m.m11 = 1f - (xx + zz); m.m21 = yz + wx; m.m31 = 0f;
      m.m02 = xz + wy; m.m12 = yz - wx; m.m22 = 1f - (xx + yy); m.m32 = 0f;
      m.m03 = 0f; m.m13 = 0f; m.m23 = 0f; m.m33 = 1f;
      return m;
    }

    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
    {
      return Translate(pos) * Rotate(q) * Scale(s);
    }

    public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
    {
      Matrix4x4 res = new Matrix4x4();
      for (int row = 0; row < 4; row++)
      {
        for (int column = 0; column < 4; column++)
        {
          float sum = 0f;
          for (int k = 0; k < 4; k++)
            sum += lhs[row, k] * rhs[k, column];
          res[row, column] = sum;
        }
      }
      return res;
    }

    public Vector3 MultiplyPoint3x4(Vector3 point)
    {
      Vector3 res;
      res.x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
      res.y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
      res.z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
      return res;
    }

    [JsonIgnore]
    public Matrix4x4 inverse
    {
      get { return Inverse(this); }
    }

    // Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero, as in Unity.
    public static Matrix4x4 Inverse(Matrix4x4 m)
    {
      float[,] a = new float[4, 8];
      for (int row = 0; row < 4; row++)
      {
        for (int column = 0; column < 4; column++)
          a[row, column] = m[row, column];
        a[row, 4 + row] = 1f;
      }
      for (int column = 0; column < 4; column++)
      {
        int pivot = column;
        for (int row = column + 1; row < 4; row++)
          if (Math.Abs(a[row, column]) > Math.Abs(a[pivot, column]))
            pivot = row;
        if (Math.Abs(a[pivot, column]) < 1E-12f)
          return zero;
        if (pivot != column)
        {
          for (int k = 0; k < 8; k++)
          {
            float temp = a[column, k];
            a[column, k] = a[pivot, k];
            a[pivot, k] = temp;
          }
        }
        float div = a[column, column];
        for (int k = 0; k < 8; k++)
          a[column, k] /= div;
        for (int row = 0; row < 4; row++)
        {
          if (row == column)
            continue;
          float factor = a[row, column];
          if (factor == 0f)
            continue;
          for (int k = 0; k < 8; k++)
            a[row, k] -= factor * a[column, k];
        }
      }
      Matrix4x4 res = new Matrix4x4();
      for (int row = 0; row < 4; row++)
        for (int column = 0; column < 4; column++)
          res[row, column] = a[row, 4 + column];
      return res;
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture,
        "{0:F5}\t{1:F5}\t{2:F5}\t{3:F5}\n{4:F5}\t{5:F5}\t{6:F5}\t{7:F5}\n{8:F5}\t{9:F5}\t{10:F5}\t{11:F5}\n{12:F5}\t{13:F5}\t{14:F5}\t{15:F5}\n",
        m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
    }
  }
}
