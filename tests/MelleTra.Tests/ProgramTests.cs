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
        });

        [Fact]
        public void UnknownNameMakesNoForm() => Assert.Null(Program.CreateForm("NoSuchForm"));
    }
}
