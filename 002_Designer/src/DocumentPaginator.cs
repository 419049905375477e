/*
 * Flows plain text and images onto successive pages drawn by an IRenderer, asking the
 * ILayoutMeasurerProvider for a new page whenever the next line or image would not fit. Layout
 * splits the text into tokens, measures each one and fills lines greedily within the margin box.
 * Lines that overflow are drawn word by word with equal gaps, while lines ended by a newline or by
 * the end of the text are drawn as one string. The field y is the offset below the top margin and
 * is shared by text and images, so both can be mixed on one page.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

/// <summary>
/// Используется для рендера текста документа в PDF файл.
/// </summary>
internal sealed class DocumentPaginator
{
    /// <summary>
    /// Renderer of the current page; it also measures text, so a page must exist before any
    /// measurement.
    /// </summary>
    private IRenderer pdfBlock;
    private ILayoutMeasurerProvider pdfApp;
    private IElementLayout currentPage;
    private double y;
    /// <summary>
    /// Высота строчки.
    /// </summary>
    private double pdf_lineheight;
    private double pdf_space_size;
    private Rect pdfMargin;
    private double pdfMarginWidth;
    private string text;
    private TokenList tokens = new TokenList();
    private Size lineSize;
    public DocumentPaginator(ILayoutMeasurerProvider pageSource)
    {
        pdfApp = pageSource;
        Initialization();
    }

    public double GetMargin()
    {
        return pdfMarginWidth;
    }

    public void SetMargin(double margin)
    {
        pdfMarginWidth = margin;
        UpdatePdfMargin();
    }

    /// <summary>
    /// NewPage must come first because measuring needs pdfBlock; the height of the string "1"
    /// becomes the line height and also the default margin.
    /// </summary>
    private void Initialization()
    {
        pdf_space_size = 0;
        NewPage();
        Size digitSize = pdfBlock.MeasureText("1");
        pdf_lineheight = digitSize.Height;
        pdfMarginWidth = pdf_lineheight;
        UpdatePdfMargin();
    }

    /// <summary>
    /// Uses the current page's size: for a 600 by 800 page and a margin of 20, the box is X 20, Y
    /// 20, width 560, height 760.
    /// </summary>
    private void UpdatePdfMargin()
    {
        Size pageSize = currentPage.ComputeSize();
        pdfMargin.X = pdfMarginWidth;
        pdfMargin.Y = pdfMarginWidth;
        pdfMargin.Width = pageSize.Width - pdfMarginWidth * 2;
        pdfMargin.Height = pageSize.Height - pdfMarginWidth * 2;
    }

    public void Layout(string text)
    {
        this.text = text;
        tokens.SetText(text);
        // Lays out the items produced by each call to Tokenize for as long as it returns true.
        while (tokens.Tokenize())
        {
            int index = 0;
            int lineStart = 0;
            // lineSize holds the width already placed on the current line, so it is reset at the
            // start of each pass.
            lineSize = default(Size);
            while (index < tokens.GetItems().Count)
            {
                // A newline draws the pending tokens as they stand, moves down a line, skips the
                // spaces after it and starts a new line; two newlines in a row leave a blank line.
                if (tokens.GetItems()[index].Content == ItemLayout.NewLine)
                {
                    if (lineStart != index)
                    {
                        LineBreak(lineStart, index - 1);
                    }
                    NewLine();
                    index++;
                    index = SkipDelimiter(index);
                    lineStart = index;
                    continue;
                }
                // A token that fits is only added to the width here; it is drawn when its line
                // ends.
                Size fragment_block_line_size = GetFragmentBlockLineSize(tokens.GetItems()[index]);
                if (NeedToAppendFragmentToLine(fragment_block_line_size))
                {
                    lineSize.Width += fragment_block_line_size.Width;
                    index++;
                    continue;
                }
                // The tokens placed so far are justified and flushed; the token that overflows is
                // kept as the start of the next line.
                if (index > lineStart)
                {
                    Write(lineStart, index - 1);
                    NewLine();
                }
                // A space that does not fit is not carried over: spaces are skipped and the next
                // line starts at the following token.
                if (tokens.GetItems()[index].Content == ItemLayout.Space)
                {
                    index = SkipDelimiter(index);
                    lineStart = index;
                    continue;
                }
                // The token starts a new line; a single word wider than the margin box is placed
                // alone on its line even though it overflows.
                lineSize = fragment_block_line_size;
                lineStart = index;
                index++;
            }
            // Tokens left at the end are drawn as they stand, like a line ended by a newline.
            if (index != lineStart)
            {
                LineBreak(lineStart, index - 1);
                NewLine();
            }
        }
    }

    private int SkipDelimiter(int i)
    {
        while (i < tokens.GetItems().Count && tokens.GetItems()[i].Content == ItemLayout.Space)
        {
            i++;
        }
        return i;
    }
    /// <summary>
    /// Переход на следующую строку.
    /// </summary>
    private void NewLine()
    {
        // With a line height of 12, spacing 0 and a margin height of 100, y goes from 84 to 96;
        // since 96 + 12 is over 100, a new page starts at y 0.
        y += pdf_lineheight + pdf_space_size;
        if (y + pdf_lineheight > pdfMargin.Height)
        {
            NewPage();
        }
        lineSize = default(Size);
    }
    /// <summary>
    /// Проверка возможности вставки текста в текущую строчку.
    /// </summary>
    private bool NeedToAppendFragmentToLine(Size size)
    {
        // Strict comparison: with a margin width of 500, a line already at 480 does not take a
        // token 20 wide.
        return lineSize.Width + size.Width < pdfMargin.Width;
    }
    /// <summary>
    /// Измерение размера блока текста.
    /// </summary>
    private Size GetFragmentBlockLineSize(MeasuredItem fragment)
    {
        // The size is stored on the token so Write can reuse it without measuring again.
        fragment.SetDesiredSize(pdfBlock.MeasureText(GetSubstring(fragment)));
        return fragment.GetDesiredSize();
    }
    private void LineBreak(int start, int end)
    {
        if (end - start < 0)
        {
            return;
        }
        // Draws from the start of the first token to the end of the last as one string, so the
        // original spaces between them are kept.
        int textStart = tokens.GetItems()[start].Start;
        int textEnd = tokens.GetItems()[end].End;
        pdfBlock.DrawText(pdfMargin.X, pdfMargin.Y + y, text.Substring(textStart, textEnd - textStart));
    }

    private void Write(int start, int end)
    {
        // Only Word tokens count; spaces are dropped and the leftover width is divided by the
        // number of words. With a margin width of 400 and words of 100, 80 and 60, the gap is 160
        // / 3, about 53.3, and the words start at 0, 153.3 and 286.7 from the left margin.
        double wordsWidth = 0.0;
        int wordCount = 0;
        for (int i = start; i <= end; i++)
        {
            MeasuredItem fragment = tokens.GetItems()[i];
            if (fragment.Content == ItemLayout.Word)
            {
                wordsWidth += fragment.GetDesiredSize().Width;
                wordCount++;
            }
        }
        if (wordCount != 0)
        {
            double gap = (pdfMargin.Size.Width - wordsWidth) / wordCount;
            double x = pdfMargin.X;
            double lineTop = pdfMargin.Y + y;
            for (int j = start; j <= end; j++)
            {
                MeasuredItem fragment = tokens.GetItems()[j];
                if (fragment.Content == ItemLayout.Word)
                {
                    pdfBlock.DrawText(x, lineTop, text.Substring(fragment.Start, fragment.End - fragment.Start));
                    x += fragment.GetDesiredSize().Width + gap;
                }
            }
        }
    }

    private void NewPage()
    {
        y = 0.0;
        currentPage = pdfApp.GetMeasurer();
        pdfBlock = currentPage.GetRenderer();
    }

    /// <summary>
    /// Starts a new page only if something was placed on the current one, so calling it twice in a
    /// row adds no empty page.
    /// </summary>
    public void FlushPage()
    {
        if (y != 0)
        {
            NewPage();
        }
    }

    private string GetSubstring(MeasuredItem fragment)
    {
        return text.Substring(fragment.Start, fragment.End - fragment.Start);
    }

    public void DrawImage(BitmapSource image)
    {
        // The pixel size is scaled to fit the margin box, and the image goes on a new page if the
        // rest of this one is shorter. It is centered horizontally: with a margin width of 500 and
        // a fitted width of 300, it starts 100 past the left margin. y then moves down by its
        // height, with no line spacing added.
        Size bestSize = SizeFitter.ScaleToFit(new Size(image.PixelWidth, image.PixelHeight), pdfMargin.Size);
        if (pdfMargin.Height - y < bestSize.Height)
        {
            NewPage();
        }
        this.pdfBlock.DrawImage(image, (this.pdfMargin.Size.Width - bestSize.Width) / 2 + this.pdfMargin.X, this.pdfMargin.Y + this.y, bestSize.Width, bestSize.Height);
        y += bestSize.Height;
    }
}
