// Stand-in for Unity's engine: Touch
namespace UnityEngine
{
	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
