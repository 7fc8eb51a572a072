/*
 * Applies single criteria and combined queries to four in-memory photos. Each criterium filters on
 * a property chosen by a selector and keeps the source order. Query chains criteria with And and
 * Or, folding them left to right.
 */
using System.Linq;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.Query;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class QueryTests
    {
        public class Photo
        {
            public string Name { get; set; }
            public int Size { get; set; }
        }

        private static readonly IQueryable<Photo> photos = new[]
        {
            new Photo { Name = "beach.jpg", Size = 3 },
            new Photo { Name = "beach.png", Size = 5 },
            new Photo { Name = "city.jpg", Size = 7 },
            new Photo { Name = "forest.gif", Size = 9 }
        }.AsQueryable();

        private static string Names(IQueryable<Photo> result)
        {
            return string.Join(",", result.Select(p => p.Name));
        }

        [Fact]
        public void CriteriaAndQueriesFilterAQueryable()
        {
            Assert.Equal("beach.jpg,beach.png", Names(new StringContainsCriterium<Photo>(p => p.Name, "each").ApplyTo(photos)));
            Assert.Equal("beach.jpg,city.jpg", Names(new StringEndsWithCriterium<Photo>(p => p.Name, ".jpg").ApplyTo(photos)));
            Assert.Equal("city.jpg", Names(new StringEqualsCriterium<Photo>(p => p.Name, "city.jpg").ApplyTo(photos)));
            // Both bounds are inclusive: sizes 5 and 7 match, while 3 and 9 do not.
            Assert.Equal("beach.png,city.jpg", Names(new ValueBetweenCriterium<Photo, int>(p => p.Size, 5, 7).ApplyTo(photos)));
            // A null bound leaves that side open: at least 6 here, and at most 4 on the next line.
            Assert.Equal("city.jpg,forest.gif", Names(new ValueBetweenCriterium<Photo, int>(p => p.Size, 6, null).ApplyTo(photos)));
            Assert.Equal("beach.jpg", Names(new ValueBetweenCriterium<Photo, int>(p => p.Size, null, 4).ApplyTo(photos)));
            // Leaving both bounds null is rejected when the criterium is built.
            Assert.Throws<PreConditionException>(() => new ValueBetweenCriterium<Photo, int>(p => p.Size, null, null));

            // (contains "each" and ends with ".png") or size >= 9, combined left to right.
            var query = new Query<Photo>();
            Assert.True(query.IsEmpty);
            query.And(new StringContainsCriterium<Photo>(p => p.Name, "each"));
            query.And(new StringEndsWithCriterium<Photo>(p => p.Name, ".png"));
            query.Or(new ValueBetweenCriterium<Photo, int>(p => p.Size, 9, null));
            // Trace: beach.png passes the And pair, and forest.gif passes only the Or with size 9.
            Assert.Equal("beach.png,forest.gif", Names(query.ApplyTo(photos)));

            var or = new Query<Photo>();
            // An Or on an empty query starts the chain, and criteria whose lambdas use different
            // parameter names still combine into one filter.
            or.Or(new StringEqualsCriterium<Photo>(x => x.Name, "city.jpg"));
            or.Or(new StringEqualsCriterium<Photo>(y => y.Name, "beach.jpg"));
            Assert.Equal("beach.jpg,city.jpg", Names(or.ApplyTo(photos)));
        }
    }
}
