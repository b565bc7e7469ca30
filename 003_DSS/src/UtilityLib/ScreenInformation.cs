/*
 * Fits a window's position and size onto the attached displays. GetVisibleShowRectangle builds a
 * rectangle from every screen's working area. AjustVisibleShowPosition uses that rectangle to
 * shrink an oversized window, then moves the window's top-left corner onto the screen whose centre
 * is nearest. A corner that is already inside any screen's bounds is returned unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DSS.UtilityLib
{
    /// <summary>
    /// Function supporting the screen.
    /// </summary>
    public class ScreenInformation
    {
        /// <summary>
        /// Acquire visible region of all displays.
        /// </summary>
        /// <param name="visibleRect">Visible region.</param>
        /// <returns>Number of Displays.</returns>
        public static int GetVisibleShowRectangle(out Rectangle visibleRect)
        {
            visibleRect = new Rectangle(0, 0, 0, 0);

            // Because the location starts at (0,0), it only ever moves to zero or negative
            // coordinates; screens that all lie right of or below the origin leave it at (0,0).
            Point visibleRectLocation = new Point(0,0);
            Screen[] screens = Screen.AllScreens;
            foreach (Screen screen in screens)
            {
                // Width and height are sums over every working area, whatever the layout; two
                // 1920x1040 areas side by side give 3840x2080.
                visibleRect.Width += screen.WorkingArea.Width;
                visibleRect.Height += screen.WorkingArea.Height;

                if (visibleRectLocation.X > screen.WorkingArea.Left)
                {
                    visibleRectLocation.X = screen.WorkingArea.Left;
                }
                
                if (visibleRectLocation.Y > screen.WorkingArea.Top)
                {
                    visibleRectLocation.Y = screen.WorkingArea.Top;
                }
            }

            visibleRect.Location = visibleRectLocation;
            return screens.Length;
        }

        /// <summary>
        /// position extraction together.
        /// </summary>
        /// <param name="pnSourceLocation">Display position.</param>
        /// <param name="szSourceSize">Display size.</param>
        /// <param name="pnDestinationLocation">Extracted display position.</param>
        /// <param name="szDestinationSize">Extracted display size.</param>
        public static void AjustVisibleShowPosition(Point pnSourceLocation, Size szSourceSize,
            out Point pnDestinationLocation, out Size szDestinationSize)
        {
            pnDestinationLocation = new Point();
            szDestinationSize = new Size();

            Rectangle visibleRect;
            GetVisibleShowRectangle(out visibleRect);

            pnDestinationLocation.X = pnSourceLocation.X;
            pnDestinationLocation.Y = pnSourceLocation.Y;
            szDestinationSize.Width = szSourceSize.Width;
            szDestinationSize.Height = szSourceSize.Height;

            Screen[] screens = Screen.AllScreens;
            // Only the top-left corner is tested, so a window that starts on a screen but runs
            // past its edge is left as it is.
            foreach (Screen sc in screens)
            {
                if (sc.Bounds.Contains(pnDestinationLocation))
                {
                    return;
                }
            }

            // Holds the distance from the corner to each screen's centre; for bounds at 1920,0
            // with size 1920x1080 the centre is (2880,540).
            double[] distanceList = new double[screens.Length];

            for (int i = 0; i < screens.Length; i++)
            {
                Point pnScreen = new Point(screens[i].Bounds.Left + screens[i].Bounds.Width / 2, screens[i].Bounds.Top + screens[i].Bounds.Height / 2);

                double setX = Math.Pow(pnDestinationLocation.X - pnScreen.X, 2);
                double setY = Math.Pow(pnDestinationLocation.Y - pnScreen.Y, 2);

                distanceList[i] = Math.Sqrt(setX + setY);
            }

            int setIndex = -1;
            double setValue = Double.MaxValue;
            for (int i = 0; i < distanceList.Length; i++)
            {
                // The strict comparison keeps the lower index when two screens are equally near;
                // the index stays -1 only when there are no screens.
                if (setValue > distanceList[i])
                {
                    setValue = distanceList[i];
                    setIndex = i;
                }
            }
            if (setIndex == -1) return;

            Screen setScreen = screens[setIndex];

            // A size larger than the summed visible area is cut to that area, and the corner is
            // moved to the visible left or top.
            if (visibleRect.Width < szSourceSize.Width)
            {
                szDestinationSize.Width = visibleRect.Width;
                pnDestinationLocation.X = visibleRect.Left;
            }

            if (visibleRect.Height < szSourceSize.Height)
            {
                szDestinationSize.Height = visibleRect.Height;
                pnDestinationLocation.Y = visibleRect.Top;
            }

            // Clamps the corner into the chosen screen's bounds. With bounds from 0 to 1920, X
            // 2500 and width 800, X becomes 1920 - 800 = 1120. A corner already between Left and
            // Right is not moved, even if the window extends past Right.
            if (pnDestinationLocation.X < setScreen.Bounds.Left)
            {
                pnDestinationLocation.X = setScreen.Bounds.Left;
            } 
            else if (setScreen.Bounds.Right < pnDestinationLocation.X)
            {
                pnDestinationLocation.X = setScreen.Bounds.Right - szDestinationSize.Width;
            }

            if (pnDestinationLocation.Y < setScreen.Bounds.Top)
            {
                pnDestinationLocation.Y = setScreen.Bounds.Top;
            }
            else if (setScreen.Bounds.Bottom < pnDestinationLocation.Y)
            {
                pnDestinationLocation.Y = setScreen.Bounds.Bottom - szDestinationSize.Height;
            }
        }
    }
}
