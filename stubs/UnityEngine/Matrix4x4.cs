// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public float this[int row, int column]
		{
			get
			{
				// Here an out-of-range column can still map inside 0 to 15: [0, 5] gives m11 in
				// this stub, unlike Unity, which counts row + column * 4 and throws for it.
				switch (row * 4 + column)
				{
					case 0: return m00;
					case 1: return m01;
					case 2: return m02;
					case 3: return m03;
					case 4: return m10;
					case 5: return m11;
					case 6: return m12;
					case 7: return m13;
					case 8: return m20;
					case 9: return m21;
					case 10: return m22;
					case 11: return m23;
					case 12: return m30;
					case 13: return m31;
					case 14: return m32;
					case 15: return m33;
					default: throw new System.IndexOutOfRangeException();
				}
			}
			set
			{
				switch (row * 4 + column)
				{
					case 0: m00 = value; break;
					case 1: m01 = value; break;
					case 2: m02 = value; break;
					case 3: m03 = value; break;
					case 4: m10 = value; break;
					case 5: m11 = value; break;
					case 6: m12 = value; break;
					case 7: m13 = value; break;
					case 8: m20 = value; break;
					case 9: m21 = value; break;
					case 10: m22 = value; break;
					case 11: m23 = value; break;
					case 12: m30 = value; break;
					case 13: m31 = value; break;
					case 14: m32 = value; break;
					case 15: m33 = value; break;
					default: throw new System.IndexOutOfRangeException();
				}
			}
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 r = new Matrix4x4();
				r[0, 0] = r[1, 1] = r[2, 2] = r[3, 3] = 1f;
				return r;
			}
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 r = identity;
			Vector3 x = q * new Vector3(s.x, 0f, 0f);
			Vector3 y = q * new Vector3(0f, s.y, 0f);
			Vector3 z = q * new Vector3(0f, 0f, s.z);
			for (int i = 0; i < 3; i++)
			{
				r[i, 0] = x[i];
				r[i, 1] = y[i];
				r[i, 2] = z[i];
				r[i, 3] = pos[i];
			}
			return r;
		}

		public static Matrix4x4 operator *(Matrix4x4 l, Matrix4x4 r)
		{
			Matrix4x4 p = new Matrix4x4();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					float s = 0f;
					for (int k = 0; k < 4; k++)
					{
						s += l[i, k] * r[k, j];
					}
					p[i, j] = s;
				}
			}
			return p;
		}

		public Vector3 MultiplyPoint3x4(Vector3 v)
		{
			Vector3 r = new Vector3();
			for (int i = 0; i < 3; i++)
			{
				r[i] = this[i, 0] * v.x + this[i, 1] * v.y + this[i, 2] * v.z + this[i, 3];
			}
			return r;
		}
	}
}
