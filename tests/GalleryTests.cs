/*
 * Tests of the gallery, opened from the title screen. Each test starts the program and fills
 * Common.passingPicture or Common.passingScene, the unlock lists, before the gallery opens. It
 * then drives the gallery with key, click and mode-switch commands. The checks look at which
 * objects are shown, which sprites appear, Common.isPlayReCollectionMode and the cursor index in
 * Common.cgCsol.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class GalleryTests : GameTest
{
    /// <summary>
    /// From the first title button, the first "up" wraps to the last of the six buttons (TITLE_END)
    /// and the second lands on TITLE_CG, as TitleTests checks.
    /// </summary>
    static void OpenFromTitle() => Run("up", "up", "enter");

    [Fact]
    public void ModesShowTwelveOrEightCellsLockedUntilSeen()
    {
        Start();
        // cg02 is expected in the second cell (CG_1) and m001 in the first recollection cell
        // (CG_0), so each mode has one lit cell and one dark neighbour.
        Common.passingPicture.Add("cg02");
        Common.passingScene.Add("m001");
        OpenFromTitle();
        // CG mode has twelve cells, CG_0 to CG_11; a cell gets its BaseCG image only when its
        // picture is in the unlock list.
        Assert.True(Shown("Gallery/CG_11"));
        Assert.True(Shown("Gallery/CG_1/BaseCG"));
        Assert.False(Shown("Gallery/CG_0/BaseCG"));

        // F2 switches to recollection mode, which has eight cells, CG_0 to CG_7.
        Run("f2");
        Assert.True(Shown("Gallery/CG_7"));
        Assert.False(Shown("Gallery/CG_8"));
        Assert.True(Shown("Gallery/CG_0/BaseRe"));
        Assert.False(Shown("Gallery/CG_1/BaseRe"));

        Run("click CG_MODE");
        Assert.True(Shown("Gallery/CG_8"));
        Run("click RECOLLECTION_MODE");
        Assert.False(Shown("Gallery/CG_8"));
    }

    [Fact]
    public void AnUnlockedCgShowsItsPicturesInOrderThenTheGrid()
    {
        Start();
        Common.passingPicture.Add("cg02");
        OpenFromTitle();
        Run("enter");
        // CG_0 holds cg01, which is locked here, so Enter opens no picture.
        Assert.False(Shown("Gallery/CG1"));

        Run("right", "enter");
        Assert.Equal("cg02", Sprite("Gallery/CG1"));
        // Each Enter steps through the cell's pictures, cg02 and then cg02_b; the Enter after the
        // last one closes the viewer.
        Run("enter");
        Assert.Equal("cg02_b", Sprite("Gallery/CG1"));
        Run("enter");
        Assert.False(Shown("Gallery/CG1"));
        Assert.True(Shown("Gallery/CG_0/selected"));

        Run("click CG_1");
        Assert.Equal("cg02", Sprite("Gallery/CG1"));
        // The first Esc only closes the viewer; the second Esc leaves the gallery for the title.
        Run("esc");
        Assert.False(Shown("Gallery/CG1"));
        Run("esc");
        Assert.True(Shown("Title"));
    }

    [Fact]
    public void AnUnlockedRecollectionPlaysItsSceneAndReturnsToTheGallery()
    {
        Start();
        Common.passingScene.Add("m002");
        OpenFromTitle();
        // m002 sits in the second recollection cell, so the cursor needs one "right".
        Run("f2", "right", "enter");
        Assert.True(Common.isPlayReCollectionMode);
        Assert.Equal("We reached the park.", Text("Adventure/MessageWindow/Message"));
        // A recollection writes no scene-start autosave; data18.bin is the first auto slot that
        // SaveLoadTests sees written in normal play.
        Assert.False(File.Exists(SaveFile("data18.bin")));

        // Three lines take the scene to its end, which clears the flag and returns to the gallery
        // in recollection mode.
        Run("enter", "enter", "enter");
        Assert.False(Common.isPlayReCollectionMode);
        Assert.True(Shown("Gallery/RECOLLECTION_MODE/selected"));
    }

    [Fact]
    public void CursorStaysInTheShortRecollectionRowsAndIsResetOnASwitch()
    {
        Start();
        OpenFromTitle();
        // The expected values trace a grid three cells wide. In CG mode, "left" from 0 wraps to 2,
        // the end of its row, and "up" wraps to the bottom row at 11.
        Run("left", "up");
        Assert.Equal(11, Common.cgCsol);
        // The mode switch puts the cursor back to 0; Enter on a locked cell leaves it there.
        Run("f2", "enter");
        Assert.Equal(0, Common.cgCsol);

        Run("right", "right", "up");
        // Recollection rows are 0-2, 3-5 and 6-7. From 2, "up" skips the missing bottom cell and
        // stops at 5, and "down" from 5 wraps to 2.
        Assert.Equal(5, Common.cgCsol);
        Run("down");
        Assert.Equal(2, Common.cgCsol);
        // From 2, two "left"s give 0 and "up" gives 6; "left" then wraps within the short row to
        // 7.
        Run("left", "left", "up", "left");
        Assert.Equal(7, Common.cgCsol);
    }

    [Fact]
    public void ThumbnailsComeFromTheThumbsZipWhenItExists()
    {
        Directory.CreateDirectory(Application.streamingAssetsPath);
        // The archive is named "thumbs" with no extension and goes in the streaming-assets folder,
        // which GameTest creates fresh for each test.
        using (var zip = ZipFile.Open(Path.Combine(Application.streamingAssetsPath, "thumbs"), ZipArchiveMode.Create))
        {
            // There are 12 indices times two prefixes, 24 entries, covering every CG cell and
            // recollection indices 0 to 11.
            for (int i = 0; i < 12; i++)
            {
                foreach (var name in new[] { "thumb_cg" + i, "thumb_re" + i })
                {
                    // A single scratch file is reused: each capture replaces it before it is
                    // copied into the next entry.
                    ScreenCapture.CaptureScreenshot(SaveFile("thumb.png"));
                    zip.CreateEntryFromFile(SaveFile("thumb.png"), name + ".png");
                }
            }
        }
        Start();
        Common.passingPicture.Add("cg01");
        OpenFromTitle();

        // Cell 0 shows cg01, unlocked above, so its thumbnail must be the zip entry thumb_cg0.png
        // and not another source.
        var thumb = GameObject.Find("Gallery/CG_0/BaseCG").GetComponent<UnityEngine.UI.Image>().sprite;
        Assert.Equal("thumb_cg0", thumb.name);
        Assert.Equal(1, thumb.texture.width);
    }
}
