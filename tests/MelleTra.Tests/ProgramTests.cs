/*
 * Opens Form2 by name and checks its twelve plan rows, then checks that Program.CreateForm returns
 * null for a name it does not know.
 */
namespace MelleTra.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Form2OpensByNameWithTwelvePlanRows() => UI.WithForm("Form2", form =>
        {
            Assert.True(form.Visible);
            var counts = ((Form2)form).深井计划运行台数;
            Assert.Equal(12, counts.Length);
            Assert.All(counts, c => Assert.Equal(new object[] { "1", "2", "3", "4" }, c.Items.Cast<object>()));
            var header = form.Controls.OfType<Label>().Single(label => label.Text == "高二级计划流量");
            // Each row's textBox03NN, for NN from 01 to 12, must line up under the header label.
            Assert.All(Enumerable.Range(1, 12), row => Assert.Equal(header.Left, form.Controls[$"textBox03{row:D2}"].Left));
        });

        [Fact]
        public void UnknownNameMakesNoForm() => Assert.Null(Program.CreateForm("NoSuchForm"));
    }
}
