/*
 * Tracks fish caught in a level: a total count and weight, plus per-fish-type counts and weights
 * in arrays sized by Fish.TYPES. addFish feeds the totals. Accuracy, scores and display strings
 * are derived from them. packing and unpacking turn the pools into a text form.
 */
using UnityEngine;

/// <summary>
/// Счетчик пойманой рыбы и собранного за уровень веса
/// </summary>
public class Statistic : MonoBehaviour
{
	const float fbMargin = 1.2f;

	static int poolSize { get { return Fish.TYPES; } }

	[SerializeField]
	public int count;

	[SerializeField]
	public float weight;

	[SerializeField]
	float _accuracy;

	[SerializeField]
	int[] countPool = new int[poolSize];

	[SerializeField]
	float[] weightPool = new float[poolSize];

	public int spearsShot;

	public float spearsHit;

	public int hitsTaken;

	string separator = "|";
	string valueSeparator = ":";

	static Statistic statistic;

	[System.Serializable]
	public class Result
	{
		public int count;
		public float weight;
		public Level.Type location;

		public Result(int count, float weight, Level.Type location)
		{
			this.count = count;
			this.weight = weight;
			this.location = location;
		}
	}

	public float accuracy
	{
		get
		{
			// Besides returning the value, this getter writes the serialized _accuracy field. For
			// example, 7 hits from 9 shots give floor(77.7) = 77, and zero shots give 0.
			if(spearsShot == 0)
				_accuracy = 0f;
			else
				_accuracy = Mathf.Floor((spearsHit / spearsShot) * 100);

			return _accuracy;
		}
	}

	public string countText
	{
		get
		{
			return count.ToString();
		}
	}

	public string weightText
	{
		get
		{
			return weight.ToString();
		}
	}

	public static Statistic current
	{
		get
		{
			// The static instance is looked up in the scene first and only created as a new
			// "statistic" GameObject when none exists.
			if(statistic == null)
				statistic = FindObjectOfType(typeof(Statistic)) as Statistic;

			if(statistic == null)
				statistic = new GameObject("statistic")
					.AddComponent<Statistic>();

			return statistic;
		}
	}

	public Result result
	{
		get
		{
			return new Result(count, weight, Level.current.type);
		}
	}

	void OnDestroy()
	{
		statistic = null;
	}

	public void addFish(Fish fish)
	{
		var index = (int) fish.type;
		var value = fish.weight;

		count++;
		countPool[index]++;

		// The running total is rounded to one decimal after each fish, while the per-type weight
		// keeps its full value; rounding is applied only when it is shown.
		weight = round(weight + value);
		weightPool[index] += value;
	}

	public string fishCount(int index)
	{
		// An index past the end of the pool shows "0" instead of throwing.
		return (index < countPool.Length ? countPool[index].ToString() : "0");
	}

	public string fishWeight(int index)
	{
		return (index < weightPool.Length ?
			round(weightPool[index]).ToString() : "0.0");
	}

	float round(float value)
	{
		// This truncates toward zero rather than rounding: 2.47 becomes 2.4 and -2.47 becomes
		// -2.4.
		return (int) (value * 10f)/10f;
	}

	public int FBCalcScore()
	{
		// This reads the static instance, not this one. For example, weight 10.5 times 1.2 gives
		// 12.6, which floors to 12.
		return (int) Mathf.Floor(current.weight * fbMargin);
	}

	public int CalckScore()
	{
		return (int) Mathf.Floor(current.weight);
	}

	public void Clear()
	{
		Destroy(gameObject);
	}

	public string packing()
	{
		// The result looks like "weight|c0:w0|c1:w1|...". The final separator is removed, giving
		// poolSize + 1 pipe-separated fields.
		string data = string.Empty;
		data += weight + separator;
		var pool = countPool;

		for(int i = 0; i < poolSize; i++)
			data += pool[i] + valueSeparator + weightPool[i] + separator;

		data = data.Remove(data.Length - separator.Length);

		return data;
	}

	public void unpacking(string data)
	{
		var arr = data.Split(separator[0]);
		// The total weight is always taken from the first field. Pools are filled only when the
		// field count is exactly poolSize + 1, and entries that do not split into count:weight are
		// skipped.
		weight = float.Parse(arr[0]);

		if(arr.Length == poolSize + 1)
		{
			for(int i = 0; i < poolSize; i++)
			{
				var fishdata = arr[i + 1].Split(valueSeparator[0]);

				if(fishdata.Length == 2)
				{
					countPool[i] = int.Parse(fishdata[0]);
					// Counts are added to whatever count already holds, not to a reset value.
					count += countPool[i];
					weightPool[i] = float.Parse(fishdata[1]);
				}
			}
		}
	}
}
