// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): the obscured types hold
// their value as it is and convert to and from int, long and string; ObscuredPrefs passes straight
// through to PlayerPrefs. Nothing is hidden here.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Unlike the toolkit, which keeps the value encrypted in memory and decrypts it on each read,
	/// this stub stores the int as given.
	/// </summary>
	public struct ObscuredInt
	{
		private int value;

		public ObscuredInt(int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt obscured)
		{
			return obscured.value;
		}

		public static ObscuredInt operator ++(ObscuredInt obscured)
		{
			return new ObscuredInt(obscured.value + 1);
		}

		public static ObscuredInt operator --(ObscuredInt obscured)
		{
			return new ObscuredInt(obscured.value - 1);
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}

	public struct ObscuredLong
	{
		private long value;

		public ObscuredLong(long value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredLong(long value)
		{
			return new ObscuredLong(value);
		}

		public static implicit operator long(ObscuredLong obscured)
		{
			return obscured.value;
		}

		public static ObscuredLong operator ++(ObscuredLong obscured)
		{
			return new ObscuredLong(obscured.value + 1);
		}

		public static ObscuredLong operator --(ObscuredLong obscured)
		{
			return new ObscuredLong(obscured.value - 1);
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}

	public class ObscuredString
	{
		private string value;

		public ObscuredString(string value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString obscured)
		{
			return obscured == null ? null : obscured.value;
		}

		public override string ToString()
		{
			return value;
		}
	}

	/// <summary>
	/// The toolkit's ObscuredPrefs encrypts keys and values before writing them, so plain
	/// PlayerPrefs cannot read them back; in this stub PlayerPrefs sees the same keys and values.
	/// </summary>
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
