using Game.Core;
using UnityEngine;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// A screenshot upload (AWSService) answers through its holder: the stand-in's S3 answers with
	/// an error on the next frame.
	/// </summary>
	public class HolderTests
	{
		[Fact]
		public void ReleasedHolderDeliversNothing()
		{
			EngineLoop.Reset();
			var aws = new AWSService();
			aws.Begin();
			var failures = 0;
			var holder = aws.UploadPNG(new byte[] { 1, 2, 3 }, (key, link) => { }, () => failures++);

			Holder.SafeRelease(ref holder);
			EngineLoop.RunFrames(3);
			aws.End();

			Assert.Null(holder);
			Assert.Equal(0, failures);
		}

		[Fact]
		public void KeptHolderDeliversOnceAndIsReleasedAfter()
		{
			EngineLoop.Reset();
			var aws = new AWSService();
			aws.Begin();
			var failures = 0;
			var holder = aws.UploadPNG(new byte[] { 1, 2, 3 }, (key, link) => { }, () => failures++);

			EngineLoop.RunFrames(3);
			aws.End();

			Assert.Equal(1, failures);
			Assert.True(holder.IsReleased);
			Assert.False(Holder.SafeCheck(holder));
		}
	}
}
