/*
 * Holds what every layout builder shares: the geometry the children are laid out in, and the
 * number of degrees per unit of value.
 */
namespace FastReport.BG.Sunburst
{
    // Layout builder class - builds layout according points relative angles weight
    public abstract class SunburstLayoutBuilderBase
    {
        protected SunburstGeometry geometry;
        protected readonly SunburstNode root;
        protected readonly double ratio;
        public abstract void BuildLayout();

        public SunburstLayoutBuilderBase(SunburstGeometry geometry, SunburstNode root)
        {
            this.geometry = geometry;
            this.root = root;
            // A zero-valued parent uses the sweep itself as the ratio, which avoids a division by
            // zero.
            ratio = (root.Record.Value == 0) ? geometry.SweepAngle : geometry.SweepAngle / root.Record.Value;
        }
    }
}
