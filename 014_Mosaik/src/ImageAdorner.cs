/*
 * Draws a single Image over an adorned element, pinned near the element's top-right corner. The
 * image is registered as both logical and visual child, and the overrides that report children
 * return that one element.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Mosaik
{
	public class ImageAdorner : Adorner
	{
        ArrayList _logicalChildren;
		Image _textBlock;
        UIElement _adornedElement;

        double margin = 1;

        public ImageAdorner(UIElement adornedElement, Image textBlock)
            :base(adornedElement)
		{
            _textBlock = textBlock;
            _adornedElement = adornedElement;
            AddLogicalChild(_textBlock);
            AddVisualChild(_textBlock); 
        }

		protected override Size MeasureOverride(Size constraint)
		{
            _textBlock.Measure(constraint);
            return _textBlock.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
            // Places the image's right edge margin pixels in from the element's right edge and one
            // pixel down: an element 200 wide with an image Width of 16 gives x = 183.
            Point p = new Point(_adornedElement.RenderSize.Width - (_textBlock.Width + margin), 1);
            Rect rect1 = new Rect(p, finalSize);
            _textBlock.Arrange(rect1);       
            
			return finalSize;
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return 1;
			}
		}

		protected override Visual GetVisualChild(int index)
		{
			if (index != 0) throw new ArgumentOutOfRangeException("index");
			return _textBlock;
		}

		protected override IEnumerator LogicalChildren
		{
			get
			{
				if (_logicalChildren == null)
				{
					_logicalChildren = new ArrayList();
					_logicalChildren.Add(_textBlock);
				}
				return _logicalChildren.GetEnumerator();
			}
		}
	}
}
