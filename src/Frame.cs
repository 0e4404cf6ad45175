using System;
using UnityEngine;

// Token: 0x020001B8 RID: 440
[Serializable]
public class Frame
{
	// Token: 0x04000E7B RID: 3707
	[Range(0f, 1f)]
	public float time;

	// Token: 0x04000E7C RID: 3708
	public Sprite sprite;
}
