using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GalriVia;
using Xunit;

namespace ValdeVan.Tests.GalriVia
{
    // The text-link refresh the program runs after edits (FTCircuit.UpdateTextLinks): a linked text shows the
    // designation of the object its link names, follows a rename of that object, and shows its raw link in angle
    // brackets once the object is gone.
    public class ModelTextLinkTests
    {
        private static FTComponent LinkedText(FTCircuit page, string link)
        {
            FTComponent text = new FTComponent(FTObject.ObjectType.Text);
            text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(new[] { link },
                FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0, Color.Black,
                FTComponent.ComponentGraphics.TextAlignHor.Center, FTComponent.ComponentGraphics.TextAlignVer.Top,
                FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
            page.Components.Add(text);
            return text;
        }

        private static FTComponent Part(FTCircuit page, string designation)
        {
            FTComponent part = new FTComponent(FTObject.ObjectType.Component);
            part.designation = designation;
            page.Components.Add(part);
            return part;
        }

        [Fact]
        public void ALinkedTextShowsTheDesignationAndFollowsARename()
        {
            FTCircuit page = new FTCircuit((FTKB)null);
            FTComponent part = Part(page, "K1");
            FTComponent text = LinkedText(page, "K1.~ObjectID");

            FTCircuit.UpdateTextLinks(page, null, null);
            Assert.Equal(new[] { "K1" }, text.GraphProps.text_box.contents);

            part.designation = "K2";
            FTCircuit.UpdateTextLinks(page, null, null);
            Assert.Equal(new[] { "K2" }, text.GraphProps.text_box.contents);
            Assert.Equal(new[] { "K2.~ObjectID" }, text.GraphProps.text_box.labels);
        }

        [Fact]
        public void ALinkToAnObjectThatIsGoneShowsTheRawLink()
        {
            FTCircuit page = new FTCircuit((FTKB)null);
            FTComponent text = LinkedText(page, "K9.~ObjectID");

            FTCircuit.UpdateTextLinks(page, null, null);

            Assert.Equal(new[] { "<K9.~ObjectID>" }, text.GraphProps.text_box.contents);
        }

        // The linked-text control finds the "<Link>text<Target>target</Link>" links of its text once each.
        [Fact]
        public void ATextWithALinkGivesItsLinkArea()
        {
            List<TextLink> links = null;
            Thread scan = new Thread(() =>
            {
                using (RichTextBox box = new RichTextBox { Width = 400, Height = 100 })
                {
                    IntPtr handle = box.Handle;
                    box.Text = "See <Link>valve<Target>1V1</Link> here";
                    links = TextLink.FindLinks(box);
                }
            });
            scan.SetApartmentState(ApartmentState.STA);
            scan.Start();
            bool done = scan.Join(10000);
            if (!done)
                scan.Abort();

            Assert.True(done);
            Assert.Equal("1V1", Assert.Single(links).target);
        }
    }
}
