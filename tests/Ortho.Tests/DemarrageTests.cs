using Xunit;

namespace Ortho.Tests
{
    public class DemarrageTests
    {
        [Fact]
        public void Vide()
        {
        }
    }
}
