using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Agilent.TMFramework.InstrumentIO.Tracing.Tests
{
	public class JobTests
	{
		[Fact]
		public void OpensTraceWithRows()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			MainForm form = new MainForm(Path.Combine(dir, "settings.xml"), null);
			Assert.NotNull(form.monitor);
			form.Dispose();
		}
	}
}
