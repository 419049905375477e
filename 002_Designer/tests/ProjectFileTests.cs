using System;
using System.IO;
using Xunit;

// The project file, a package of entries.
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
        var project = new ProjectFile();
        project.CreateTemporary();
        string temporary = project.GetPath();
        using (var writer = new StreamWriter(project.CreateXmlEntry("Documents.xml"))) writer.Write("<pages/>");
        // Save as (DocumentRepository.SaveAs): flush, move the temporary file, attach it; then close.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".project");
        project.Close();
        File.Move(temporary, path);
        project.Open(path);
        Assert.False(project.IsTemporary());
        project.Detach();

        var opened = new ProjectFile();
        Assert.Equal(Designer.Core.Entity.Version.Current, opened.Open(path).DocumentFormatVersion);
        using (var reader = new StreamReader(opened.OpenEntry("Documents.xml"))) Assert.Equal("<pages/>", reader.ReadToEnd());
        Assert.Contains("/Documents.xml", opened.GetEntryNames());
        opened.Detach();
        File.Delete(path);
    }

    [Fact]
    public void ImagesAreKeptInsideTheProjectFileAndNumberedOnAfterOpening()
    {
        string image = Write("image bytes");
        var project = new ProjectFile();
        string url = new ImageStore(project).AddImageFile(image);
        Assert.Equal("$img1_" + Path.GetFileName(image), url);
        project.Close();

        var opened = new ProjectFile();
        opened.Open(project.GetPath());
        var images = new ImageStore(opened);
        Assert.True(images.ContainsImage(url));
        using (var reader = new StreamReader(opened.OpenImageEntry(url))) Assert.Equal("image bytes", reader.ReadToEnd());
        images.RefreshImageCounter();
        Assert.StartsWith("$img2_", images.AddImageFile(image));
        opened.Close();
        project.DeleteTemporary();
        File.Delete(image);
    }

    [Fact]
    public void APictureTheFileDoesNotHoldIsReadFromTheProgramsOwn()
    {
        // A new image element's picture (ImagePlace.Internal) as ImageStore.LoadImage reads it; decoding it needs WPF.
        var project = new ProjectFile();
        project.CreateTemporary();
        foreach (ProjectFile file in new[] { new ProjectFile(), project })
            using (var reader = new BinaryReader(file.OpenImageEntry("/Resources/Intent1.PNG")))
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, reader.ReadBytes(4));
        Assert.Null(project.OpenImageEntry("$img1_gone.png"));
        project.DeleteTemporary();
    }

    [Fact]
    public void AFileThatIsNoProjectLeavesTheOpenProjectAsItWas()
    {
        string junk = Write("no package");
        var project = new ProjectFile();
        project.CreateTemporary();
        string temporary = project.GetPath();
        Assert.ThrowsAny<Exception>(() => project.Open(junk));
        Assert.Equal(temporary, project.GetPath());
        Assert.True(project.IsTemporary());
        Assert.True(project.EntryExists("Version.xml"));
        project.DeleteTemporary();
        Assert.False(File.Exists(temporary));
        File.Delete(junk);
    }
}
