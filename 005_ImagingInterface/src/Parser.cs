/*
 * Reads an hOCR file, the HTML that OCR engines write, into a Page holding the page bounding box
 * and a flat list of words. ParseHocrFile loads the document as UTF-8 and takes the bbox from the
 * title of each ocr_page div. It then walks each ocr_par paragraph, that paragraph's child line
 * nodes, and each line's child word nodes. Every word keeps its line's bbox, its own bbox and,
 * when present, its x_wconf confidence. Turning the coordinate text into numbers is left to the
 * BBox constructor.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ImagingInterface
{
    public class Page
    {
        public string hocrPath { get; set; }
        public BBox Bbox { get; set; }
        public List<Word> Words { get; set; }
    }

    public class Word
    {
        public BBox LineBbox { get; set; }
        public BBox Bbox { get; set; }
        public string Text { get; set; }
    }

    class Parser
    {
        public static Page ParseHocrFile(string path)
        {
            try
            {
                List<Word> words = new List<Word>();
                HtmlDocument doc = new HtmlDocument();
                doc.Load(path, Encoding.UTF8);
                Page page = new Page();
                // If there are several ocr_page divs, each overwrites page.Bbox, so the last one
                // found wins.
                foreach (HtmlNode parNode in doc.DocumentNode.SelectNodes("//div[@class= 'ocr_page']"))
                {
                    page.hocrPath = path;
                    foreach (HtmlAttribute att in parNode.Attributes)
                    {
                        if (att.Name == "title")
                        {
                            string value = att.Value;
                            string[] bb = value.Split(';');
                            foreach (var bbox in bb)
                            {
                                if (bbox.Trim().StartsWith("bbox"))
                                {
                                    // Remove(0, 5) drops the "bbox " prefix, so "bbox 0 0 2480
                                    // 3508" becomes "0 0 2480 3508" for BBox to parse.
                                    string parsedBbox = bbox.Remove(0, 5);
                                    BBox b = new BBox(parsedBbox);
                                    page.Bbox = b;
                                }
                            }
                        }
                    }
                }
                foreach (HtmlNode parNode in doc.DocumentNode.SelectNodes("//p[@class= 'ocr_par']") ?? Enumerable.Empty<HtmlNode>())
                {
                    // Reset for each paragraph, so words seen before any ocr_line bbox in that
                    // paragraph get a null LineBbox.
                    BBox lBbox = null;
                    foreach (HtmlNode lineNode in parNode.ChildNodes)
                    {
                        foreach (HtmlAttribute att in lineNode.Attributes)
                        {
                            if (att.Name == "class" && att.Value == "ocr_line")
                            {
                                if (lineNode.Attributes["title"].Value.StartsWith("bbox"))
                                {
                                    string parsedBbox = lineNode.Attributes["title"].Value.Remove(0, 5);
                                    lBbox = new BBox(parsedBbox);
                                }
                                // Stops scanning this node's attributes once its class has been
                                // checked.
                                break;
                            }
                        }

                        // Words are looked for in the children of every child node; text nodes
                        // have no attributes and add nothing.
                        foreach (HtmlNode wordNode in lineNode.ChildNodes)
                        {
                            foreach (HtmlAttribute att in wordNode.Attributes)
                            {
                                if (att.Name == "class" && att.Value == "ocrx_word")
                                {
                                    Word w = new Word();
                                    w.LineBbox = lBbox;
                                    // InnerHtml keeps any markup or entities inside the word
                                    // rather than decoded text.
                                    w.Text = wordNode.InnerHtml;
                                    string[] bb = wordNode.Attributes["title"].Value.Split(';');
                                    // Only words whose title starts with a bbox are added to the
                                    // list.
                                    if (bb[0].StartsWith("bbox"))
                                    {
                                        string parsedBbox = bb[0].Remove(0, 5);
                                        BBox b = new BBox(parsedBbox);
                                        // Splitting on ';' leaves a leading space, so " x_wconf
                                        // 93" is trimmed to "x_wconf 93", and Remove(0, 8) then
                                        // gives "93", stored as 93.
                                        if (bb.Length > 1 && bb[1].StartsWith(" x_wconf"))
                                        {
                                            string strConf = bb[1].Trim().Remove(0, 8);
                                            b.Confidence = Convert.ToInt32(strConf);
                                        }
                                        w.Bbox = b;
                                        words.Add(w);
                                    }
                                }
                            }
                        }
                    }
                }
                page.Words = words;
                return page;
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }
    }
}
