using System;
using System.IO;
using Xunit;

// The project file, a package of entries (issue 9).
public class ProjectFileTests
{
    static string Write(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ANewProjectSavedUnderANameOpensAgainWithItsEntries()
    {
        var project = new cx();
        project.ahd();
        string temporary = project.aha();
        using (var writer = new StreamWriter(project.ahh("Documents.xml"))) writer.Write("<pages/>");
        // Save as (DocumentRepository.SaveAs): flush, move the temporary file, attach it; then close.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".project");
        project.ahl();
        File.Move(temporary, path);
        project.ahg(path);
        Assert.False(project.agz());
        project.ahb();

        var opened = new cx();
        Assert.Equal(Designer.Core.Entity.Version.Current, opened.ahg(path).DocumentFormatVersion);
        using (var reader = new StreamReader(opened.ahi("Documents.xml"))) Assert.Equal("<pages/>", reader.ReadToEnd());
        Assert.Contains("/Documents.xml", opened.ahq());
        opened.ahb();
        File.Delete(path);
    }

    [Fact]
    public void ImagesAreKeptInsideTheProjectFileAndNumberedOnAfterOpening()
    {
        string image = Write("image bytes");
        var project = new cx();
        string url = new ImageStore(project).AddImageFile(image);
        Assert.Equal("$img1_" + Path.GetFileName(image), url);
        project.ahl();

        var opened = new cx();
        opened.ahg(project.aha());
        var images = new ImageStore(opened);
        Assert.True(images.ContainsImage(url));
        using (var reader = new StreamReader(opened.ahs(url))) Assert.Equal("image bytes", reader.ReadToEnd());
        images.RefreshImageCounter();
        Assert.StartsWith("$img2_", images.AddImageFile(image));
        opened.ahl();
        project.ahr();
        File.Delete(image);
    }

    [Fact]
    public void APictureTheFileDoesNotHoldIsReadFromTheProgramsOwn()
    {
        // A new image element's picture (ImagePlace.Internal) as ImageStore.LoadImage reads it; decoding it needs WPF.
        var project = new cx();
        project.ahd();
        foreach (cx file in new[] { new cx(), project })
            using (var reader = new BinaryReader(file.ahs("/Resources/Intent1.PNG")))
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, reader.ReadBytes(4));
        Assert.Null(project.ahs("$img1_gone.png"));
        project.ahr();
    }

    [Fact]
    public void AFileThatIsNoProjectLeavesTheOpenProjectAsItWas()
    {
        string junk = Write("no package");
        var project = new cx();
        project.ahd();
        string temporary = project.aha();
        Assert.ThrowsAny<Exception>(() => project.ahg(junk));
        Assert.Equal(temporary, project.aha());
        Assert.True(project.agz());
        Assert.True(project.ahu("Version.xml"));
        project.ahr();
        Assert.False(File.Exists(temporary));
        File.Delete(junk);
    }
}
