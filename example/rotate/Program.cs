using System;
using System.Globalization;
using Spine;

/// <summary>
/// Turns one bone with a RotateTimeline: SETUP is the bone's setup rotation, TIME when the timeline
/// is applied (alpha 1), and each KEY a key frame as time:angle. Prints the bone's rotation.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 3)
		{
			Console.WriteLine("usage: dotnet run --project example/rotate -- SETUP TIME KEY [KEY ...]   (KEY is time:angle, in time order)");
			return 2;
		}
		Skeleton skeleton = new Skeleton();
		skeleton.bones.Add(new Bone(new BoneData(Number(args[0]))));
		RotateTimeline timeline = new RotateTimeline(args.Length - 2);
		for (int i = 2; i < args.Length; i++)
		{
			string[] key = args[i].Split(':');
			timeline.SetFrame(i - 2, Number(key[0]), Number(key[1]));
		}
		timeline.Apply(skeleton, 0, Number(args[1]), null, 1);
		Console.WriteLine("rotation: " + skeleton.bones[0].rotation.ToString(CultureInfo.InvariantCulture));
		return 0;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
