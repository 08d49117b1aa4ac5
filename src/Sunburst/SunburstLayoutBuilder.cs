/*
 * Divides a node's angular span among its children in proportion to their values. It sorts the
 * children, gives each a consecutive slice starting at the parent's start angle, and has each
 * build itself, which recurses into its own children.
 */
namespace FastReport.BG.Sunburst
{
    public class SunburstLayoutBuilder : SunburstLayoutBuilderBase
    {
        float curAngle;   // Current start angle
        
        public SunburstLayoutBuilder(SunburstGeometry geometry, SunburstNode root) : base(geometry, root)
        {
        }

        void Layout(SunburstNode node)
        {
            float start = curAngle;
            // A parent sweep of 360 with value 200 gives a ratio of 1.8, so children of 50 and 150
            // get 90 and 270 degrees. From a start of 0 they sit at 0–90 and 90–360.
            float sweep = (float)(node.Record.Value * ratio);
            node.Build(new SunburstGeometry(geometry, geometry.Level, start, sweep));
            curAngle += sweep;
        }

        public override void BuildLayout()
        {
            // Sort nodes
            root.Children.Sort();

            curAngle = geometry.StartAngle;

            foreach (SunburstNode node in root.Children)
            {
                Layout(node);
            }
        }
    }
}
