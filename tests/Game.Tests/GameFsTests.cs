using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// GameFS addresses: the default host, the redirect map a connect reply sets, and paths that
	/// don't start with a slash.
	/// </summary>
	public class GameFsTests
	{
		[Fact]
		public void UrlsFollowTheRedirectMapWhenThereIsOne()
		{
			GameFS plain = new ChannelGameFS(null, "fs-plain");
			Assert.Equal("http://r.playerio.com/r/fs-plain/a.png", plain.GetUrl("/a.png"));
			Assert.Equal("https://r.playerio.com/r/fs-plain/a.png", plain.GetUrl("/a.png", true));

			ChannelGameFS.SetMap("fs-mapped", "alltoredirect|http://cdn.example/g|alltoredirectsecure|https://cdn.example/g|/a.png|/a-2.png");
			GameFS mapped = new ChannelGameFS(null, "fs-mapped");
			Assert.Equal("http://cdn.example/g/a-2.png", mapped.GetUrl("/a.png"));
			Assert.Equal("https://cdn.example/g/b.png", mapped.GetUrl("/b.png", true));
		}

		[Fact]
		public void APathWithoutALeadingSlashIsRefused()
		{
			Assert.Throws<PlayerIOError>(() => new ChannelGameFS(null, "fs-plain").GetUrl("a.png"));
		}
	}
}
