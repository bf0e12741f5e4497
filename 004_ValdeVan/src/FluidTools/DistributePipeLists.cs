/*
 * Splits a left-to-right row of component clusters into pages no wider than a format limit, and
 * works out how far each cluster shifts once spacing is inserted. Initialize measures each
 * cluster's bounding box from the per-ID areas and shifts all boxes so the leftmost starts at x =
 * 0. It then computes automatic breaks and runs UpdatePreview, which groups clusters into pages by
 * break positions and accumulates horizontal offsets on cloned components. The spacing and unit
 * handlers convert spacingText to internal length in RequiredSpace and rerun UpdatePreview.
 * Initialize must run before any handler, since cluster_rects is filled only there.
 */
using System;
using System.Runtime.InteropServices;
using GalriVia;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

namespace FluidTools {
  [ComVisible(true)]
  public class DistributePipeLists {

    /// <summary>
    /// Gap inserted between neighbouring clusters, in internal length; FindBreaks also counts it
    /// once per cluster on a page.
    /// </summary>
    public double                 RequiredSpace            = 0;                      // Required Space
    public FTUnitLength           Unit;
    private FTKB endstops;
    private List<List<FTComponent>> clusters;
    /// <summary>
    /// Component area by component ID; Initialize looks up the ID of every component, so an ID
    /// missing here throws.
    /// </summary>
    private Dictionary<Int64, RectangleD> fromIDToCluster;
    private double[] userClusterOffsets;
    private int sheetCount;
    /// <summary>
    /// Right edge of each cluster after the shift to x = 0, in cluster order.
    /// </summary>
    private double[] clusterRights;
    /// <summary>
    /// Shift applied to each cluster in UpdatePreview, indexed in page order.
    /// </summary>
    private double[] clusterOffsets;
    private double previewOffset = 0;
    private RectangleD groupsArea;
    private int clusterCount;
    private bool oddColumnsSetting  = true;
    private bool keepTogetherSetting;
    private string spacingText;
    /// <summary>
    /// Combo index for Unit: 0 mm, 1 cm, 2 in, 3 modul.
    /// </summary>
    private int unitIndex   = 3;


    /// <summary>
    /// RequiredSpace expressed in Unit, the inverse of ToInternalLength; with modulScale 2,
    /// RequiredSpace 24 gives 24 / 2 / 1.5 / 4 = 2, and ToInternalLength(2) returns 24.
    /// </summary>
    private double InitialSpacing => (Unit == FTUnitLength.Unit_Modul) ? RequiredSpace  / modulScale / 1.5 / 4.0
                                                                       : FTConvert.FromInternal(RequiredSpace / 4, Unit);

    /// <summary>
    /// Both branches multiply by 4; the modul branch also multiplies by 1.5 and modulScale.
    /// </summary>
    public double ToInternalLength(double val) {
      if (Unit == FTUnitLength.Unit_Modul)
        return val * 1.5 * modulScale * 4;
      else
        return FTConvert.ToInternal(val, Unit) * 4;
    }

        
    public bool OddColumnsFixed = true;
    public bool KeepSymbolsTogether = true;

    public System.Globalization.NumberFormatInfo NumberFormat = new CultureInfo("en-US", false).NumberFormat;

    /// <summary>
    /// Pages built by UpdatePreview, each holding its clusters and their combined bounding box.
    /// </summary>
    public List<DistributePagesHelpers.PageClusters> UserClusters = new List<DistributePagesHelpers.PageClusters>();
    /// <summary>
    /// UpdatePreview forms pages from these, clears them and refills them with each page's right
    /// edge.
    /// </summary>
    private List<double> userBreaks = new List<double>();
    private List<double> initialBreaks = new List<double>();

    public DistributePipeLists(FTKB kb, List<List<FTComponent>> clusterGroups, Dictionary<Int64, RectangleD> componentAreas, FTUnitLength unit, double scale, double formatLimit) {
      endstops = kb;
      clusters = clusterGroups;
      fromIDToCluster = componentAreas;                                 
      Unit = unit;
      modulScale = scale;                                                // modul scale ratio
      FORMAT_LIMIT = formatLimit;
    }

    public void Initialize() {      
      
      double minX = Double.MaxValue;
      foreach (var cluster in clusters)  {
        RectangleD groupArea = new RectangleD();
        foreach (var component in cluster) {
          var cmpt = component.Clone(true, false, true);
          // A rect narrower than 1 counts as still empty, so the first area replaces it rather
          // than being combined with the default.
          if (groupArea.Width < 1)
            groupArea = fromIDToCluster[cmpt.ID];
          else
            groupArea.Combine(fromIDToCluster[cmpt.ID]);
        }
        cluster_rects[cluster] = groupArea;

        if (groupArea.Left < minX)
          minX = groupArea.Left;
      }

      clusterRights = new double[clusters.Count];
      
      {
          int i = 0;
          groupsArea = new RectangleD();
          foreach (var cluster in clusters) {
            RectangleD groupArea       = cluster_rects[cluster];
            // Shifting by minX puts the leftmost cluster at x = 0, so breaks and groupsArea are
            // measured from the start of the row.
            groupArea.Offset(-minX, 0);
            cluster_rects[cluster] = groupArea;
            clusterRights[i++]     = groupArea.Right;
            if (groupsArea.Width < 1)
              groupsArea = groupArea;
            else
              groupsArea.Combine(groupArea);
          }
              
          clusterCount            = clusters.Count;
          
          oddColumnsSetting  = OddColumnsFixed;
          keepTogetherSetting  = KeepSymbolsTogether;
          spacingText  = string.Format("{0:G}", InitialSpacing);

          // Find Index for units:
          if (Unit == FTUnitLength.Unit_mm)
            unitIndex = 0;
          else if (Unit == FTUnitLength.Unit_cm)
            unitIndex = 1;
          else if (Unit == FTUnitLength.Unit_in)
            unitIndex = 2;
          else if (Unit == FTUnitLength.Unit_Modul)
            unitIndex = 3;

          initialBreaks      = FindBreaks();      // initialize break markers
          sheetCount      = initialBreaks.Count+1;        // count of sheets

          // On a first call userBreaks is empty, so this pass takes the one-page or
          // page-per-cluster branch; the second pass groups clusters by the copied automatic
          // breaks.
          UpdatePreview(true);                  // take user breaks into account          
          userBreaks = new List<double> ( initialBreaks );
          UpdatePreview(true);

          // The settings copied before the preview passes are written back here.
          OddColumnsFixed      = oddColumnsSetting;
          KeepSymbolsTogether      = keepTogetherSetting;
      }
    }

    /// <summary>
    /// FromPreviewX is the inverse of this mapping apart from rounding.
    /// </summary>
    private int ToPreviewX(double x) {
      return (int)Math.Round( x * previewZoom + previewOffset);
    }

    private double FromPreviewX(int x) {
      return (x - previewOffset) / previewZoom;
    }

    /// <summary>
    /// Starts a new page before any cluster whose right edge, plus spacing added so far and one
    /// more RequiredSpace, lies past FORMAT_LIMIT from the page start. With limit 1000, spacing 50
    /// and right edges 400, 800, 1200: 450 and 900 fit, 1200 + 100 + 50 = 1350 does not, so one
    /// break at 800 results. A first cluster that alone exceeds the limit gives a break at 0; any
    /// exception gives an empty list.
    /// </summary>
    private List<double> FindBreaks() {
      List<double> markerX = new List<double>();
      try {

        double clusterStart      = 0;
        double previousClusterX  = 0;
        double spaceAdded        = 0;

        foreach (var _cluster in clusters) {
          RectangleD clusterArea = cluster_rects[_cluster];
          if ( (clusterArea.Right + spaceAdded + RequiredSpace -  clusterStart > FORMAT_LIMIT) ) {
             markerX.Add(previousClusterX);
             clusterStart = previousClusterX;
             spaceAdded = 0;
          }
          else
            spaceAdded += RequiredSpace;

          previousClusterX = clusterArea.Right;             
        }

      }
      catch {
        markerX.Clear();
      }
      return markerX;
    }

    private double previewZoom = 1;
    private int selectedBreak = -1;
    private double modulScale = 1.0;
    private double FORMAT_LIMIT = 1000;  // maximum width of format
    
    /// <summary>
    /// Keyed by list reference, since List does not override equality.
    /// </summary>
    private Dictionary<List<FTComponent>, RectangleD> cluster_rects = new Dictionary<List<FTComponent>, RectangleD>();

    /// <summary>
    /// Exceptions are swallowed, leaving whatever state had been reached.
    /// </summary>
    private void UpdatePreview( bool consider_user_breaks ) {
      try {
        FTCircuit addBreaks = new FTCircuit(endstops);

        int    circuitIndex = 0;

        const int BOARD_min_X     = 100;
        const int BOARD_min_Y     = 100;

          this.clusterOffsets  = new double[clusters.Count];

          try {
            // With one break per cluster, each break is reset to a cluster's right edge in
            // dictionary order; the sort below restores ascending order.
            if (userBreaks.Count == cluster_rects.Count) {
              int breakIndex = 0;
              foreach (RectangleD rect in cluster_rects.Values)
                userBreaks[breakIndex++] = rect.X + rect.Width;
            }
          }
          catch {
          }

          userBreaks.Sort();

          UserClusters.Clear();
          if (consider_user_breaks && userBreaks.Count > 0) {
            
            // Check final break:
            if (userBreaks[userBreaks.Count - 1] + 2.0 < groupsArea.Right  )
              userBreaks.Add(groupsArea.Right);
            
            List<List<FTComponent>> remainingClusters = new List<List<FTComponent>>(clusters);
            
            for (int i = 0; i < userBreaks.Count; i++) {
              double breakX = userBreaks[i];
              
              RectangleD AllClusterArea = new RectangleD();

              DistributePagesHelpers.PageClusters aUserCluster = new DistributePagesHelpers.PageClusters();
              foreach (var   _cluster in remainingClusters) {
                RectangleD clusterArea = cluster_rects[_cluster];
                // A cluster joins the first break it ends before, with 5 units of tolerance;
                // removing it below keeps it off later pages.
                if (clusterArea.Right -5 < breakX) {

                 aUserCluster.Clusters.Add( _cluster ) ;
                 if (AllClusterArea.Width < 1)
                   AllClusterArea = clusterArea;
                 else
                    AllClusterArea.Combine(clusterArea);

               }
              }
              foreach (var  rmvd in aUserCluster.Clusters)
                remainingClusters.Remove(rmvd);
              aUserCluster.Bounding = AllClusterArea;
              if (aUserCluster.Clusters.Count > 0)            // Ignore Markers ahead of the components, e.g. when all the clusters fit in the first sheet
                UserClusters.Add(aUserCluster);
            }
          }
          else if (sheetCount < 2) { // one sheet fits them all!
            DistributePagesHelpers.PageClusters onlyOne = new DistributePagesHelpers.PageClusters();
           foreach (var _cluster in clusters) {
             if (onlyOne.Bounding.Width < 1)
               onlyOne.Bounding = this.cluster_rects[_cluster];
              else
                onlyOne.Bounding.Combine(this.cluster_rects[_cluster]);

              onlyOne.Clusters.Add(_cluster);
           }
            UserClusters.Add(onlyOne);
          }
            else    // one user cluster per cluster
            {
            foreach (var _cluster in clusters) {
              DistributePagesHelpers.PageClusters aUserCluster = new DistributePagesHelpers.PageClusters();
              aUserCluster.Bounding = this.cluster_rects[_cluster];
              aUserCluster.Clusters.Add(_cluster);
              UserClusters.Add(aUserCluster);
            }
          }


          this.userClusterOffsets = new double[UserClusters.Count];

          // Rebuilt below from each nonempty page's right edge.
          userBreaks.Clear();
        
          double groupSpacing = this.RequiredSpace;

          //  Calculate space requirements of distributed clusters.

          {
            double operatingSpace = 0; 
            {
              
              //  Do the actual work on a temporary synthetic circuit, not on the original circuit!.
              //  The clusters distribution in this circuit will be used after everything is properly calculated.
              {
 
                //  Column distribution work.
                int idx = 0;
                foreach (var _userCluster in UserClusters) {
                  if (_userCluster.Clusters.Count > 0) {   
                    int clusIndex = 0;
                    foreach (var cluster1 in _userCluster.Clusters) {
                      // Spacing precedes every cluster except the first of each page, and
                      // operatingSpace is never reset, so two pages of two clusters with spacing
                      // 50 get offsets 0, 50, 50, 100.
                      if (clusIndex++ > 0)
                        operatingSpace += groupSpacing;
                      foreach (var _cmpt in cluster1) {                         

                        var _cmpt1 = _cmpt.Clone(true, false, true);
                        
                        addBreaks.Components.Add(_cmpt1);
                        _cmpt1.GraphProps.MoveOrigin(operatingSpace, 0.0);
                      }
                      clusterOffsets[circuitIndex] = operatingSpace;
                      circuitIndex++;
                    }
                    // A page's offset is that of its last cluster.
                    this.userClusterOffsets[idx++] = operatingSpace;
                    this.userBreaks.Add(_userCluster.Bounding.Right);
                  }
                }
                
                double toFit = groupsArea.Height;
                  // Fits height and total width, spacing included, into 100; height 200, width 100
                  // and no spacing give min(0.5, 1) = 0.5 and offset (100 - 50) / 2 = 25, centring
                  // the row.
                  double d3    = Math.Min(BOARD_min_X / toFit, BOARD_min_Y / (groupsArea.Width + operatingSpace));
                  double d4    = (BOARD_min_Y - d3 * (groupsArea.Width + operatingSpace)) / 2.0;
                  if (d4 < 0.0)
                      d4 = 0.0;
                    
                  previewZoom             = d3 * 0.99; // zoom
                  this.previewOffset        = d4;

                  // The clones are dropped once offsets and zoom are known.
                  addBreaks.Components = null;
              }
            }
          }
      }
        catch {
        }
    }

    /// <summary>
    /// Restores the automatic breaks when sheetCount matches them; otherwise splits the width
    /// evenly, so width 900 and 3 sheets give breaks 300, 600, 900.
    /// </summary>
    private void ResetBreaks() {
      try {
        int count = this.sheetCount;
        if (count == initialBreaks.Count + 1)
          userBreaks = new List<double>( initialBreaks );  
        else {
          double num = this.groupsArea.Width / count;
          this.userBreaks = new List<double>();
          for (int i = 0; i < count; i++)
            this.userBreaks.Add( Math.Truncate( (i + 1) * num ));  
          }
            
        }
        catch {
      }
      this.UpdatePreview( true );
    }

    

    private void BNewOnClick(object sender, EventArgs e) {
      double val;
           
      // Commas become dots and parsing uses en-US rules, so "2,5" reads as 2.5; a failed parse
      // keeps RequiredSpace but still rebuilds the preview.
      if (Double.TryParse(this.spacingText.Replace(",", "."), NumberStyles.Float, NumberFormat, out val))
          this.RequiredSpace = Math.Round(this.ToInternalLength(val), 2);
      

      UpdatePreview( true );
    }

    /// <summary>
    /// Reads the current spacing text in the newly selected unit, so the same number yields a
    /// different internal gap.
    /// </summary>
    private void meCbUnitsOnValueMemberChanged(object sender, EventArgs e) {

      // Find current units with the combobox index:
           if (unitIndex ==  0) Unit = FTUnitLength.Unit_mm;
      else if (unitIndex ==  1) Unit = FTUnitLength.Unit_cm;
      else if (unitIndex ==  2) Unit = FTUnitLength.Unit_in;
      else if (unitIndex ==  3) Unit = FTUnitLength.Unit_Modul;

      double val;
      if (Double.TryParse(this.spacingText.Replace(",", "."), NumberStyles.Float, NumberFormat, out val))
        this.RequiredSpace = Math.Round(this.ToInternalLength(val), 2);
      UpdatePreview( true );
    }

        
    }
}
