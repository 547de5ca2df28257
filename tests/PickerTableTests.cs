using System;
using System.Linq;
using g4Config;
using Xunit;
using static g4Config.OutputActionEnums;

namespace Tests
{
    /// <summary>
    /// The tilt and hold converters take an option's enum number as its picker index, so these
    /// picker lists must follow enum order.
    /// </summary>
    public class PickerTableTests
    {
        [Fact]
        public void DirectionalOptionsStandInEnumOrder()
        {
            Assert.Equal(Enum.GetValues<Unidirectional>(), DisplayStringCollections.UnidirectionalTypeOptions.Select(x => x.Value));
            Assert.Equal(Enum.GetValues<eActions>(), DisplayStringCollections.BidirectionalTypeOptions.Select(x => x.Value));
            Assert.Equal(Enum.GetValues<PresenterHolds>(), DisplayStringCollections.PresenterHoldOptions.Select(x => x.Value));
        }
    }
}
