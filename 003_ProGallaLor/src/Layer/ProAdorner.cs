/*
 * Adorner that lays a Loading control over the element it decorates, covering the element's full
 * arranged area. The child exists only when the element is a FrameworkElement. Otherwise the
 * adorner reports no visual children and draws nothing of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Pro.GallaLor.Layer
{
    public class ProAdorner : Adorner
    {
        Loading _scalingGrip;
        FrameworkElement _adornedElement;
        public ProAdorner(UIElement adornedElement)
            : base(adornedElement)
        {            
            if (adornedElement is FrameworkElement)
            {
                _adornedElement = adornedElement as FrameworkElement;
                CreateGrip();
            }
            

        }

        void CreateGrip()
        {
            Loading grip = new Loading();            
            // Registering the control as a visual child lets it render and take part in layout;
            // GetVisualChild and VisualChildrenCount expose it.
            AddVisualChild(grip);
            _scalingGrip = grip;
            
        }
        protected override int VisualChildrenCount
        {
            get
            {
                if (_adornedElement == null)
                    return 0;
                else
                    return 1;
                
            }
            
            
        }
        protected override Visual GetVisualChild(int index)
        {
            if (_adornedElement != null)
            {
                return _scalingGrip;
            }
            else
            {
                return base.GetVisualChild(index);
            }
            
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Size size =  base.ArrangeOverride(finalSize);
            if (_scalingGrip != null)
            {
                // Arranged at the origin with the full final size, so the loading layer covers the
                // whole adorned element.
                _scalingGrip.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            }
            return size ;
        }
    }
}
