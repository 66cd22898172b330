/*
 * Indexes point members in a tree of square frames so that rectangle, line-segment and
 * nearest-first queries only enter frames near the query. Add grows the root by doubling until the
 * point fits, then descends by quadrant, and a leaf wider than the minimum size splits as soon as
 * a second member arrives. _memberHash maps each member to the leaf holding it, so Remove and
 * UpdatePosition start there instead of searching. Every frame counts the members beneath it;
 * removals walk up through the parents, lowering counts and folding a lone leaf member back into
 * its parent, and VisitNearest stops once it has visited as many members as the root counts.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Genesis.Calc.Cartesian
{
	public class QuadTree
	{
		private const int FrameSizeMinDefault = 16;
		private int _frameSizeMin; // a frame smaller than this will not be split
		private QuadTreeFrame _root;

		public QuadTree( int x, int y ) : this( x, y, FrameSizeMinDefault )
		{
		}

		/// <summary>
		/// Maps each member to the leaf frame whose _members list holds it; frames rewrite entries
		/// as members move during splits and collapses.
		/// </summary>
		private Hashtable _memberHash = new Hashtable();
		public QuadTree( int x, int y, int frameSizeMin )
		{
			_frameSizeMin = frameSizeMin;
			// The root's width equals the minimum, so it never splits and holds every member until
			// Add has to expand it.
			_root = new QuadTreeFrame( new CartRect( x, y, frameSizeMin, frameSizeMin ) );
		}

		public void Add( IQuadTreeMember member )
		{
			// Expansion must come first because frames route a point only by comparing it with
			// their centers, never their bounds, so an outside point would sink into an edge
			// quadrant that does not contain it.
			if( !_root._bounds.Contains( member.X, member.Y ) )
			{
				this.ExpandToContain( member.X, member.Y );
			}

			_root.Add( member, _memberHash, _frameSizeMin );
		}

		public void Remove( IQuadTreeMember member )
		{
			// A member that was never added, or was already removed, has no entry and is ignored.
			QuadTreeFrame frame = (QuadTreeFrame)_memberHash[member];
			if( frame == null )
			{
				return;
			}
			frame.Remove( member, _memberHash );
		}

		/// <summary>
		/// Enters only child frames whose bounds intersect the query and tests each leaf member
		/// with Contains; the result is in traversal order, not sorted.
		/// </summary>
		public QuadTreeMemberCollection Find( CartRect bounds )
		{
			QuadTreeMemberCollection result = new QuadTreeMemberCollection( 10 );
			// Nothing is returned unless the query rectangle overlaps the root.
			if( _root._bounds.IntersectsWith( bounds ) )
			{
				_root.AddBoundedMembersToCollection( bounds, result );
			}

			return result;
		}

		/// <summary>
		/// Distances are compared squared so no roots are needed: with distance 5, a frame is
		/// entered and a member kept only if its squared distance to the segment is at most 25.
		/// </summary>
		public QuadTreeMemberCollection FindNearLineSegment( int x1, int y1, int x2, int y2, int distance )
		{
			QuadTreeMemberCollection result = new QuadTreeMemberCollection( 10 );

			int distSquared = distance * distance;
			if( _root._bounds.DistanceSquaredFromLineSegment( x1, y1, x2, y2 ) <= distSquared )
			{
				_root.AddNearbyMembersToCollection( x1, y1, x2, y2, distSquared, result );
			}

			return result;
		}

		/// <summary>
		/// Same walk as the public Find, except that leaf members at or within the exclusion radius
		/// of excludeX, excludeY are dropped; VisitNearest uses this to skip members an earlier
		/// pass already visited.
		/// </summary>
		private QuadTreeMemberCollection Find( CartRect bounds, int excludeX, int excludeY, int excludeRadiusSquared )
		{
			QuadTreeMemberCollection result = new QuadTreeMemberCollection( 10 );
			if( _root._bounds.IntersectsWith( bounds ) )
			{
				_root.AddBoundedMembersToCollection( bounds, excludeX, excludeY, excludeRadiusSquared, result );
			}

			return result;
		}

		/// <summary>
		/// Calls the delegate on members in widening distance bands around x, y, nearest first
		/// within each band, until it returns false or the visits reach the root's member count.
		/// </summary>
		public void VisitNearest( int x, int y, VisitMembersDelegate visitMembersDelegate )
		{
			int count = 0;

			int radiusSquared;
			int distX, distY;
			QuadTreeMemberCollection members;
			int[] memberDist;

			// With the default minimum of 16, the radius is 8 and the first box runs from x-8, 17
			// units wide.
			int radius = _frameSizeMin >> 1;

			CartRect bounds = new CartRect( x - radius, y - radius, ( radius << 1 ) + 1, ( radius << 1 ) + 1 );

			// use the smallest box around center first
			members = this.Find( bounds );
			if( members.Count > 0 )
			{
				memberDist = new int[members.Count];
				for( int i = 0; i < members.Count; i++ )
				{
					IQuadTreeMember member = members[i];
					distX = member.X - x;
					distY = member.Y - y;
					memberDist[i] = distX * distX + distY * distY;
				}

				// The loop below reads memberDist[i] as members[i]'s distance and stops at the
				// first one too far, so it relies on this sort putting both in ascending order
				// together.
				members.Sort( memberDist );

				// A member in a corner of the box, such as one at offset 8,8 with squared distance
				// 128 > 64, is left for a later ring.
				radiusSquared = radius * radius;
				for( int i = 0; i < members.Count; i++ )
				{
					if( memberDist[i] > radiusSquared )
					{
						break;
					}

					if( !visitMembersDelegate.Invoke( members[i] ) )
					{
						return;
					}
					count++;
				}
			}

			// note: staggering the search box will make approx 95% of the visited members distance sorted correctly
			bool lastRingEmpty = false;
			while( count < _root._recursiveMemberCount )
			{
				int radiusIncrease = 32; // second search box diameter
				if( lastRingEmpty )
				{
					radiusIncrease = bounds.Width;
				}

				// The box is shifted by half the growth rounded down, so from an odd width it reaches one
				// unit less to the left and bottom than half its side; the rings therefore use half
				// the side less one, which the box always covers, and each ring starts where the last
				// one ended.
				int radiusAverage = ( bounds.Width - 1 ) >> 1;
				int side = radiusIncrease + bounds.Width;
				// From the first 17-wide box, the growth of 32 gives a side of 49 starting at
				// x-24; radiusAverage is 8, so squared distances up to 64 (exactly the members
				// already visited) are excluded, this pass visits those from 65 to 576, and the
				// next pass excludes up to 24 squared, 576.
				bounds = new CartRect( bounds.Left - ( radiusIncrease >> 1 ), bounds.Bottom - ( radiusIncrease >> 1 ), side, side );

				// find all members in the box previously checked
				members = this.Find( bounds, x, y, radiusAverage * radiusAverage );

				// note: this check saves a lot of time since Find is so fast
				if( members.Count > 0 )
				{
					// A ring that found nothing doubles the box side on the next pass instead of
					// adding 32.
					lastRingEmpty = false;

					memberDist = new int[members.Count];
					for( int i = 0; i < members.Count; i++ )
					{
						IQuadTreeMember member = members[i];
						distX = member.X - x;
						distY = member.Y - y;
						memberDist[i] = distX * distX + distY * distY;
					}

					members.Sort( memberDist );

					// Only members within the new half-side (less one) are visited in this pass; the
					// rest are found again next time with the larger box.
					radiusSquared = ( side - 1 ) >> 1;
					radiusSquared *= radiusSquared;
					for( int i = 0; i < members.Count; i++ )
					{
						if( memberDist[i] > radiusSquared )
						{
							break;
						}

						if( !visitMembersDelegate.Invoke( members[i] ) )
						{
							return;
						}
						count++;
					}
				}
				else
				{
					lastRingEmpty = true;
				}
			}
		}

		/// <summary>
		/// Call after a member's X or Y has changed. An unknown member is simply added; otherwise
		/// the search climbs from its leaf to the nearest ancestor whose bounds still hold the new
		/// point.
		/// </summary>
		public void UpdatePosition( IQuadTreeMember member )
		{
			QuadTreeFrame frame = (QuadTreeFrame)_memberHash[member];
			if( frame == null )
			{
				this.Add( member );
				return;
			}

			QuadTreeFrame check = frame;
			while( ( check != null ) && !check._bounds.Contains( member.X, member.Y ) )
			{
				check = check._parent;
			}

			if( check == frame )
			{
				// The point is still inside its leaf, so nothing moves.
				return;
			}

			if( check == null )
			{
				// The point is outside the root, so Add must expand the tree before the member is
				// reinserted.
				frame.Remove( member, _memberHash );
				this.Add( member );
				return;
			}

			// check.Add counts the member from check downward only, so the ancestors above it are
			// raised here; the Remove that follows lowers counts from the old leaf all the way up,
			// leaving check and its ancestors at their old totals.
			check.Add( member, _memberHash, _frameSizeMin );
			if( check._parent != null )
			{
				check._parent.IncreaseRecursiveCount();
			}
			frame.Remove( member, _memberHash );
		}

		/// <summary>
		/// Doubles the root, keeping the old root as one quadrant. With a root at 0,0 and side 16
		/// whose Right and Top are 16, a point at -5,20 gives extendLeft -16 (x stays below 16) and
		/// extendBottom 0 (y reaches 16), so the new root is -16,0 with side 32 and the old root's
		/// center 8,8 lands in Q4.
		/// </summary>
		private void ExpandToContain( int x, int y )
		{
			CartRect bounds = _root._bounds;

			int width = bounds.Width << 1;
			int height = bounds.Height << 1;

			int extendLeft = bounds.Right - width;
			int extendBottom = bounds.Top - height;

			if( x >= extendLeft + width )
			{
				extendLeft += bounds.Width;
			}

			if( y >= extendBottom + height )
			{
				extendBottom += bounds.Height;
			}

			QuadTreeFrame frame = new QuadTreeFrame( new CartRect( extendLeft, extendBottom, width, height ) );

			frame.SetQuadrant( _root );

			_root = frame;

			if( !_root._bounds.Contains( x, y ) )
			{
				// A point more than one root width away needs further doublings.
				this.ExpandToContain( x, y );
			}
		}

		/// <summary>
		/// A square node: a leaf holding members in _members, or, once _split, an inner node whose
		/// members live in up to four child frames created on demand.
		/// </summary>
		private class QuadTreeFrame
		{
			public CartRect _bounds;
			/// <summary>
			/// Members in this frame and all its descendants.
			/// </summary>
			public int _recursiveMemberCount;
			/// <summary>
			/// Points on the center lines go to the higher-x or higher-y quadrants.
			/// </summary>
			public Point _center;
            public ArrayList _members = new ArrayList( 2 );
            public QuadTreeFrame[] _quadrants = new QuadTreeFrame[4];
            public QuadTreeFrame _parent;
			private bool _split;

			/// <summary>
			/// Q1 holds x and y at or above the center, Q2 low x, Q3 low x and y, Q4 low y.
			/// </summary>
			public enum Quadrant { Q1 = 0, Q2, Q3, Q4 };
			public QuadTreeFrame( CartRect bounds )
			{
				_bounds = bounds;
				_center = new Point( ( _bounds.Width >> 1 ) + _bounds.Left,
									( _bounds.Height >> 1 ) + _bounds.Bottom );
			}

			/// <summary>
			/// Adopts an existing frame as the quadrant its center falls in and takes over its
			/// member count; only the root expansion calls it, so the new frame starts out split.
			/// </summary>
			public void SetQuadrant( QuadTreeFrame frame )
			{
				Quadrant quad = this.GetQuadrant( frame._center.X, frame._center.Y );
				_quadrants[(int)quad] = frame;
				frame._parent = this;
				_recursiveMemberCount += frame._recursiveMemberCount;
				_split = true;
			}

			public void Add( IQuadTreeMember member, Hashtable memberHash, int frameSizeMin )
			{
				Quadrant quad = this.GetQuadrant( member.X, member.Y );

				if( _split )
				{
					QuadTreeFrame frame = _quadrants[(int)quad];
					if( frame == null )
					{
						frame = new QuadTreeFrame( GetQuadrantBounds( quad ) );
						frame._parent = this; 
						_quadrants[(int)quad] = frame;
					}

					// note: this will cause the hashtable to be updated
					frame.Add( member, memberHash, frameSizeMin );
					_recursiveMemberCount++;
					return;
				}

				bool split = false;

				// So a leaf wider than the minimum holds at most one member, while a leaf at the
				// minimum width collects any number.
				if( _members.Count > 0 && _bounds.Width > frameSizeMin )
				{
					split = true;
				}

				if( split )
				{
					_split = true;
					// The re-adds below run through the split branch and count each member again,
					// so the count restarts from zero.
					_recursiveMemberCount = 0;

					// note: this will cause the hashtable to get updated
					for( int i = 0; i < _members.Count; i++ )
					{
						// _split is already true, so each re-added member goes to a child instead
						// of back into _members, and the loop never grows the list it iterates.
						this.Add( (IQuadTreeMember)_members[i], memberHash, frameSizeMin );
					}

					// If the new member falls in the same child as an old one, that child splits
					// in turn, recursing until they separate or the minimum width is reached.
					this.Add( member, memberHash, frameSizeMin );

					_members.Clear();
					return;
				}

				// frame is not split, so simply add the member
				_members.Add( member );

				// note: the hashtable must be updated
				memberHash[member] = this;
				_recursiveMemberCount++;
			}

			public void AddNearbyMembersToCollection( int x1, int y1, int x2, int y2,
				int distSquared, QuadTreeMemberCollection collection )
			{
				if( _split )
				{
					for( int i = 0; i < 4; i++ )
					{
						QuadTreeFrame frame = _quadrants[i];
						if( frame != null )
						{
							if( frame._bounds.DistanceSquaredFromLineSegment( x1, y1, x2, y2 ) <= distSquared )
							{
								frame.AddNearbyMembersToCollection( x1, y1, x2, y2, distSquared, collection );
							}
						}
					}
					return;
				}

				for( int i = 0; i < _members.Count; i++ )
				{
					IQuadTreeMember member = (IQuadTreeMember)_members[i];
					if( Distance.DistanceSquaredSegment( x1, y1, x2, y2, member.X, member.Y ) <= distSquared )
					{
						collection.Add( member ); 
					}
				}
			}

			public void AddBoundedMembersToCollection( CartRect bounds, QuadTreeMemberCollection collection )
			{
				if( _split )
				{
					for( int i = 0; i < 4; i++ )
					{
						QuadTreeFrame frame = _quadrants[i];
						if( frame != null )
						{
							if( frame._bounds.IntersectsWith( bounds ) )
							{
								frame.AddBoundedMembersToCollection( bounds, collection );
							}
						}
					}
					return;
				}

				for( int i = 0; i < _members.Count; i++ )
				{
					IQuadTreeMember member = (IQuadTreeMember)_members[i];
					if( bounds.Contains( member.X, member.Y ) )
					{
						collection.Add( member ); 
					}
				}
			}

			public void AddBoundedMembersToCollection( CartRect bounds, int excludeX, int excludeY, int excludeRadiusSquared, QuadTreeMemberCollection collection )
			{
				if( _split )
				{
					for( int i = 0; i < 4; i++ )
					{
						QuadTreeFrame frame = _quadrants[i];
						if( frame != null )
						{
							if( bounds.IntersectsWith( bounds ) && !bounds.IsInside( excludeX, excludeY, excludeRadiusSquared ) )
							{
								frame.AddBoundedMembersToCollection( bounds, excludeX, excludeY, excludeRadiusSquared, collection );
							}
						}
					}
					return;
				}

				for( int i = 0; i < _members.Count; i++ )
				{
					IQuadTreeMember member = (IQuadTreeMember)_members[i];
					if( bounds.Contains( member.X, member.Y ) )
					{
						int distx = member.X - excludeX;
						int disty = member.Y - excludeY;
						if( distx * distx + disty * disty > excludeRadiusSquared )
						{
							collection.Add( member ); 
						}
					}
				}
			}

			public void Remove( IQuadTreeMember member, Hashtable memberHash )
			{
				_members.Remove( member );
				// UpdatePosition adds the member to its new leaf before removing it here, so the
				// entry is only dropped while it still names this frame.
				if( memberHash[member] == this )
				{
					memberHash.Remove( member );
				}
				// Counts fall from here to the root, and each frame on the way may collapse.
				ReduceRecursiveCount( memberHash );
			}

			public void IncreaseRecursiveCount()
			{
				// Raises this frame and every ancestor by one.
				_recursiveMemberCount++;
				if( _parent != null )
				{
					_parent.IncreaseRecursiveCount();
				}
			}

			public void ReduceRecursiveCount( Hashtable memberHash )
			{
				_recursiveMemberCount--;

				if( _split )
				{
					int countSplit = 0;
					int countTotal = 0;
					int frameLast = -1;
					QuadTreeFrame frame = null;

					for( int i = 0; i < 4; i++ )
					{
						QuadTreeFrame quad = _quadrants[i];
						if( quad != null )
						{
							if( quad._split )
							{
								countSplit++;
								countTotal++;
							}
							else
							{
								// An unsplit child with no members is dropped.
								if( quad._members.Count == 0 )
								{
									_quadrants[i] = null;
								}
								else
								{
									countTotal++;
									frame = quad;
									frameLast = i;
								}
							}
						}
					}

					// When a single leaf child with at most one member is all that remains, this
					// frame takes over that leaf's list and becomes a leaf again; its own count
					// already covers that member.
					if( ( countTotal == 1 ) && ( countSplit == 0 ) &&
						( frame._recursiveMemberCount <= 1 ) )
					{
						_split = false;
						_members = frame._members;

						_quadrants[frameLast] = null;

						foreach( IQuadTreeMember member in _members )
						{
							// The member's entry still names the dropped child, so it is pointed
							// here.
							memberHash[member] = this;
						}
					}
					else if( countTotal == 0 )
					{
						// Every child is gone, so this frame becomes an empty leaf.
						_split = false;
					}
				}

				if( _parent != null )
				{
					_parent.ReduceRecursiveCount( memberHash );
				}
			}

			/// <summary>
			/// With center 8,8, the point 8,3 gives Q4 and 3,8 gives Q2.
			/// </summary>
			private Quadrant GetQuadrant( int x, int y )
			{
				if( x < _center.X )
				{
					if( y < _center.Y )
					{
						return Quadrant.Q3;
					}
					else
					{
						return Quadrant.Q2;
					}
				}
				else
				{
					if( y < _center.Y )
					{
						return Quadrant.Q4;
					}
					else
					{
						return Quadrant.Q1;
					}
				}
			}

			private CartRect GetQuadrantBounds( Quadrant q )
			{
				// Each child is half the side, laid out to match the center split in GetQuadrant.
				int width = _bounds.Width >> 1;
				int height = _bounds.Height >> 1;

				switch( q )
				{
					case Quadrant.Q1:
						return new CartRect( _center.X, _center.Y, width, height );
					case Quadrant.Q2:
						return new CartRect( _bounds.Left, _center.Y, width, height );
					case Quadrant.Q3:
						return new CartRect( _bounds.Left, _bounds.Bottom, width, height );
					case Quadrant.Q4:
						return new CartRect( _center.X, _bounds.Bottom, width, height );
				}

				// Reached only for a value outside the four quadrants.
				return new CartRect( 0, 0, 0, 0 );
			}
			
		} // QuadTreeFrame
	}
}
