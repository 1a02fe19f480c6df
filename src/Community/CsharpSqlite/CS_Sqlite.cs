using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;

#if WINDOWS_PHONE
using System.Linq;
using System.Reflection;
#endif

namespace Community.CsharpSqlite
{
  public partial class Sqlite3
  {

  public partial class Trigger
  {
    public Trigger Copy() { Trigger a = (Trigger)MemberwiseClone(); if (pWhen != null) a.pWhen = pWhen.Copy(); if (pColumns != null) a.pColumns = pColumns.Copy(); if (pSchema != null) a.pSchema = pSchema.Copy(); if (pTabSchema != null) a.pTabSchema = pTabSchema.Copy(); if (step_list != null) a.step_list = step_list.Copy(); if (pNext != null) a.pNext = pNext.Copy(); return a; }
  };

  /*
  ** An instance of struct TriggerStep is used to store a single SQL statement
  ** that is a part of a trigger-program.
  **
  ** Instances of struct TriggerStep are stored in a singly linked list (linked
  ** using the "pNext" member) referenced by the "step_list" member of the
  ** associated struct Trigger instance. The first element of the linked list is
  ** the first step of the trigger-program.
  **
  ** The "op" member indicates whether this is a "DELETE", "INSERT", "UPDATE" or
  ** "SELECT" statement. The meanings of the other members is determined by the
  ** value of "op" as follows:
  **
  ** (op == TK_DELETE)
  ** orconf    -> unused
  ** pTrig     -> unused
  ** pSelect   -> unused
  ** target    -> A token holding the name of the table to delete from.
  ** pWhere     -> The WHERE clause of the DELETE statement if one is specified.
  **              Otherwise NULL.
  ** pExprList -> unused
  ** pIdList   -> unused
  **
  ** (op == TK_INSERT)
  ** orconf    -> The conflict-algorithm for the INSERT (e.g. ABORT, FAIL etc.).
  ** pTrig     -> unused
  ** pSelect   -> If this is an "INSERT INTO ... SELECT ..." statement, then
  **              this stores a pointer to the SELECT statement. Otherwise NULL.
  ** target    -> A token holding the name of the table to insert into.
  ** pWhere     -> unused
  ** pExprList -> If this is an "INSERT INTO ... VALUES ..." statement, then
  **              this stores values to be inserted. Otherwise NULL.
  ** pIdList   -> If this is an INSERT INTO ... (<column-names>) VALUES ...
  **              statement, then this stores the column-names to be
  **              inserted into.
  **
  ** (op == TK_UPDATE)
  ** orconf    -> The conflict-algorithm for the UPDATE (e.g. ABORT, FAIL etc.).
  ** pTrig     -> unused
  ** pSelect   -> unused
  ** target    -> A token holding the name of the table to insert into.
  ** pWhere     -> The WHERE clause of the UPDATE statement if one is specified.
  **              Otherwise NULL.
  ** pExprList -> A list of the columns to update and the expressions to update
  **              them to. See sqlite3Update() documentation of "pChanges"
  **              argument.
  **
  */
  public class TriggerStep
  {
    public byte op;             // One of TK_DELETE, TK_UPDATE, TK_INSERT, TK_SELECT 
    public byte orconf;         // OE_Rollback etc. 
    public Trigger pTrig;       // The trigger that this step is a part of 
    public Select pSelect;      // SELECT statment or RHS of INSERT INTO .. SELECT ... 
    public Token target;        // Target table for DELETE, UPDATE, INSERT
    public Expr pWhere;         // The WHERE clause for DELETE or UPDATE steps 
    public ExprList pExprList;  // SET clause for UPDATE.  
    public IdList pIdList;      // Column names for INSERT 
    public TriggerStep pNext;   // Next in the link-list 
    public TriggerStep pLast;   // Last element in link-list. Valid for 1st elem only 
    public TriggerStep() { target = new Token(); }
    public TriggerStep Copy() { TriggerStep a = (TriggerStep)MemberwiseClone(); return a; }
  };

  /// <summary>
  ///  The following structure contains information used by the sqliteFix...
  ///  routines as they walk the parse tree
  /// </summary>
	public class DbFixer{
    public Parse pParse;//     /* Parser context */
    public string zDb; //       /* Name of the database */
    public string zType; //     /* "view", "trigger", or "index" */
    public Token pName; //      /* Name of the view, trigger, or index */
  };

  /*
  ** An instance of this structure is used to accumulate text.
  */

  public  class StrAccum {
    public sqlite3 db;                      // The parent object
    public StringBuilder zText;             // string buf
    public int mxAlloc;             // Maximum allowed string length
    public Mem Context;                     // out.z points to this buffer
    public StrAccum(int n)
    { db = null; zText = new StringBuilder(n); mxAlloc = 0; Context = null; }
    public long nChar { get { return zText.Length; } }
    public bool tooBig { get { return this.mxAlloc > 0 && zText.Length > this.mxAlloc; } }
  };

public delegate int dxSize(byte[] pArray );
public delegate int dmxFindFunction( sqlite3_vtab pVtab, int nArg, string zName );

  public  class InitData {
    public sqlite3 db;        // The database being initialized 
    public int iDb;           // Which database file is being initialized 
    public string pzErrMsg;   // Error message stored here 
    public int rc;            // Result code stored here 
    public InitData() // Base Constructor
    { }
  };

  public class Sqlite3Config
  {
    public bool bMemstat;		// True to enable memory status 
    public bool bCoreMutex;		// True to enable core mutexing 
    public bool bFullMutex;		// True to enable full mutexing 
    public bool bOpenUri;		// True to interpret filenames as URIs 
    public int mxStrlen;		// Maximum string length 
    public int szLookaside;		// Default lookaside buffer size 
    public int nLookaside;		// Default lookaside buffer count 
    public sqlite3_mem_methods m;		// Low-level memory allocation interface 
    public sqlite3_mutex_methods mutex;		// Low-level mutex interface 
    public sqlite3_pcache_methods pcache;		// Low-level page-cache interface 
    public byte[] pHeap;		// Heap storage space 
    public int nHeap;		// Size of pHeap[] 
    public int mnReq, mxReq;	// Min and max heap requests sizes 
    public byte[][] pScratch2;		//* Scratch memory 
    public byte[][] pScratch;		//* Scratch memory 
    public int szScratch;		//* Size of each scratch buffer 
    public int nScratch;		//* Number of scratch buffers 
    public MemPage pPage;		//* Page cache memory 
    public int szPage;		//* Size of each page in pPage[] 
    public int nPage;		//* Number of pages in pPage[] 
    public int mxParserStack;	//* maximum depth of the parser stack 
    public bool sharedCacheEnabled;		//* true if shared-cache mode enabled 
    // The above might be initialized to non-zero.The following need to always
    //**  initially be zero, however.
    public int isInit;		//* True after initialization has finished 
    public int inProgress;		//* True while initialization in progress 
    public int isMutexInit;		//* True after mutexes are initialized 
    public int isMallocInit;		//* True after malloc is initialized 
    public int isPCacheInit;		//* True after the page cache is initialized 
    public sqlite3_mutex pInitMutex;	//* Mutex used by sqlite3_initialize() 
    public int nRefInitMutex;	//* Number of users of pInitMutex 
    public dxLog xLog;		//* Function for logging 
    public object pLogArg;	//* First argument to xLog() 
    public bool bLocaltimeFault;			// True to fail localtime() calls 
    public Sqlite3Config(int bMemstat, int bCoreMutex, bool bFullMutex, bool bOpenUri, int mxStrlen, int szLookaside, int nLookaside, sqlite3_mem_methods m, sqlite3_mutex_methods mutex, sqlite3_pcache_methods pcache, byte[] pHeap, int nHeap, int mnReq, int mxReq, byte[][] pScratch, int szScratch, int nScratch, MemPage pPage, int szPage, int nPage, int mxParserStack, bool sharedCacheEnabled, int isInit, int inProgress, int isMutexInit, int isMallocInit, int isPCacheInit, sqlite3_mutex pInitMutex, int nRefInitMutex, dxLog xLog, object pLogArg, bool bLocaltimeFault)
    {
      this.bMemstat = bMemstat != 0 ? true : false;
      this.bCoreMutex = bCoreMutex != 0 ? true : false;
      this.bOpenUri = bOpenUri;
      this.bFullMutex = bFullMutex;
      this.mxStrlen = mxStrlen;
      this.szLookaside = szLookaside;
      this.nLookaside = nLookaside;
      this.m = m;
      this.mutex = mutex;
      this.pcache = pcache;
      this.pHeap = pHeap;
      this.nHeap = nHeap;
      this.mnReq = mnReq;
      this.mxReq = mxReq;
      this.pScratch = pScratch;
      this.szScratch = szScratch;
      this.nScratch = nScratch;
      this.pPage = pPage;
      this.szPage = szPage;
      this.nPage = nPage;
      this.mxParserStack = mxParserStack;
      this.sharedCacheEnabled = sharedCacheEnabled;
      this.isInit = isInit;
      this.inProgress = inProgress;
      this.isMutexInit = isMutexInit;
      this.isMallocInit = isMallocInit;
      this.isPCacheInit = isPCacheInit;
      this.pInitMutex = pInitMutex;
      this.nRefInitMutex = nRefInitMutex;
      this.xLog = xLog;
      this.pLogArg = pLogArg;
      this.bLocaltimeFault = bLocaltimeFault;
    }
  };

  public delegate int dxSelectCallback( Walker W, Select S );
  public delegate int dxExprCallback( Walker W, ref Expr E );
  public class Walker
  {
    public dxExprCallback xExprCallback;   // Callback for expressions
    public dxSelectCallback xSelectCallback; // Callback for SELECTs
    public Parse pParse;                   // Parser context.  
    public struct uw
    {      // Extra data for callback
      public NameContext pNC;                // Naming context
      public int i;                          // Integer value
    }
    public uw u;
  };

#if !SQLITE_OMIT_VIRTUALTABLE
  public class sqlite3StatType
  {
    public int[] nowValue = new int[10];  // Current value 
    public int[] mxValue = new int[10];   // Maximum value 
    public sqlite3StatType() { }
  };
#endif

  /*
  ** An open file is an instance of the following object
  */

  public class sqlite3_stream
  {
    public sqlite3_stream pNext; // Next stream opened on the same db handle 
    public Stream pIO;        // Backing store implementation 
    public string zName;      // Name of the stream 
    public sqlite3_stream() { }
  };

  public class VtabCtx
  {
    public Table pTab;
    public VTable pVTable;
    public VtabCtx() { }
  };

  public class WhereTerm {
    public Expr pExpr;         // Pointer to the subexpression that is this term 
    public int iParent;        // Disable pWC->a[iParent] when this term disabled 
    public int leftCursor;     // Cursor number of X in "X <op> <expr>" 
    public ushort eOperator;     // A WO_xx value describing <op> 
    public byte wtFlags;       // TERM_xxx bit flags. 
    public byte nChild;        // Number of children that must disable us 
    public WhereClause pWC;    // The clause this term is part of 
    public ulong prereqRight;    // Bitmask of tables used by pExpr.pRight 
    public ulong prereqAll;      // Bitmask of tables referenced by pExpr 
    public _u u = new _u();

    public class _u {
      public int leftColumn;     // Column number of X in "X <op> <expr>" 
      public WhereOrInfo pOrInfo;     // Extra information if eOperator==WO_OR 
      public WhereAndInfo pAndInfo;   // Extra information if eOperator==WO_AND 
    }
  };

  /*
  ** A WHERE clause, which may include operators connected by "OR" or "AND".
  */

  public class WhereClause
  {
    public Parse pParse;           // The parser context 
    public WhereMaskSet pMaskSet;  // Mapping of table cursor numbers to bitmasks 
    public ulong vmask;      // Bitmask identifying virtual table cursors 
    public byte op;                // Split operator.  TK_AND or TK_OR 
    public int nTerm;              // Number of terms 
    public int nSlot;              // Number of entries in a[] 
    public WhereTerm[] a;          // Each a[] describes a term of the WHERE cluase 
    public WhereTerm[] aStatic = new WhereTerm[8];// Initial static space for a[] 
    public void CopyTo(WhereClause wc)
    {
      wc.pParse = pParse;
      wc.pMaskSet = new WhereMaskSet();
      pMaskSet.CopyTo(wc.pMaskSet);
      wc.op = op;
      wc.nTerm = nTerm;
      wc.nSlot = nSlot;
      wc.a = (WhereTerm[])a.Clone();
      wc.aStatic = (WhereTerm[])aStatic.Clone();
    }
  };

  public class WhereOrInfo {
    public WhereClause wc = new WhereClause();  // Decomposition into subterms 
    public ulong indexable;  // Bitmask of all indexable tables in the clause 
  };

  public class WhereAndInfo {
    public WhereClause wc = new WhereClause();  // The subexpression broken out 
  };

  public class WhereMaskSet {
    public int n;                        // Number of assigned cursor values 
    public int[] ix = new int[64];       // Cursor assigned to each bit 
    public WhereMaskSet() { }
    public void CopyTo(WhereMaskSet wms)
    {
      wms.n = n;
      wms.ix = (int[])ix.Clone();
    }
  };

  public class WhereCost
  {
    public WherePlan plan = new WherePlan(); // The lookup strategy 
    public double rCost;       // Overall cost of pursuing this search strategy 
    public ulong used;         // Bitmask of cursors used by this plan 

    public void Clear() { plan.Clear(); rCost = 0; used = 0; }
  };

  public struct LikeOp
  {
    public Token eOperator; // "like" or "glob" or "regexp" */
    public bool not;        // True if the NOT keyword is present */
  };

  public struct TrigEvent { public int a; public IdList b; };

  public struct LimitVal {
    public Expr pLimit;    /* The LIMIT expression.  NULL if there is no limit */
    public Expr pOffset;   /* The OFFSET expression.  NULL if there is none */
  };

public struct FILETIME
{
    public uint dwLowDateTime;
    public uint dwHighDateTime;
};

public struct AttachKey { public int type; public Token key; };

/*
** Internal representation of an analysis context.  An instance of this
** structure is created by the analyzer and destroyed at the conclusion
** of analysis.
*/
public struct analysisInfo { public sqlite3 db; public string zDatabase; };

#if !SQLITE_OMIT_VIRTUALTABLE
public delegate int dmxDestroy( sqlite3_vtab pVTab );
public delegate int dmxDisconnect( sqlite3_vtab pVTab );

public delegate int dmxConnect( sqlite3 db, object pAux, int argc, string p4, object argv, sqlite3_vtab ppVTab, char p7 );
public delegate int dmxCreate( sqlite3 db, object pAux, int argc, string p4, object argv, sqlite3_vtab ppVTab, char p7 );
public delegate int dmxBestIndex( sqlite3_vtab pVTab, ref sqlite3_index_info pIndexInfo );

public delegate int dmxRollback( sqlite3_vtab pVTab );

public delegate int dmxCommit( sqlite3_vtab pVTab );
public delegate int dmxSync( sqlite3_vtab pVTab );
public delegate int dmxFilter( sqlite3_vtab_cursor pCursor, int idmxNum, string idmxStr, int argc, Mem argv );
public delegate int dmxUpdate( sqlite3_vtab pVTab, int i2, Mem sv3, long v4 );
public delegate int dmxOpen( sqlite3_vtab pVTab, sqlite3_vtab_cursor ppCursor );
public delegate int dmxEof( sqlite3_vtab_cursor pCursor );
public delegate int dmxNext( sqlite3_vtab_cursor pCursor );
public delegate int dmxBegin(sqlite3_vtab pVTab); 
public delegate int dmxColumn( sqlite3_vtab_cursor pCursor, sqlite3_context ctx, int i3 );
public delegate int dmxClose( sqlite3_vtab_cursor pCursor );
public delegate int dmxRowid( sqlite3_vtab_cursor pCursor, long pRowid );

public delegate int dmxRename( sqlite3_vtab pVtab, string zNew );
#endif

public delegate void dxAuth( object pAuthArg, int b, string c, string d, string e, string f );
public delegate int dxCallback( object pCallbackArg, long argc, object p2, object p3 );
public delegate int dxCommitCallback( object pCommitArg );
public delegate void dxRollbackCallback( object pRollbackArg );
public delegate int dxBusyHandler( object pBusyHandlerArg );
public delegate int dxProgress( object pProgressArg );
public delegate void dxProfile( object pProfileArg, string msg, long time );
public delegate void dxTrace( object pTraceArg, string msg );
public delegate void dxUpdateCallback( object pUpdateArg, int b, string c, string d, long e );
public delegate void dxLogcallback( object pCallbackArg, int argc, string p2 );
public delegate void dxLog( object pLogArg, int i, string msg );
public delegate int dxWalCallback( object pWalArg, sqlite3 db, string zDb, int nEntry );
public delegate void dxCollNeeded( object pCollNeededArg, sqlite3 db, int eTextRep, string collationName );
public delegate void dxalarmCallback( object pNotUsed, long iNotUsed, int size );
public delegate int dxBusy(Object pBtShared,int iValue);

public delegate byte[] dxCodec( codec_ctx pCodec, byte[] D, uint pageNumber, int X );
public delegate void dxCodecSizeChng( codec_ctx pCodec, int pageSize, short nReserve );
public delegate void dxCodecFree( ref codec_ctx pCodec );

public delegate void dxDestructor(PgHdr dbPage);
public delegate void dxReiniter(PgHdr dbPage);

// Virtual table module callbacks
#if !SQLITE_OMIT_VIRTUALTABLE
public delegate int smdxCreateConnect( sqlite3 db, Object pAux,int argc, string[] constargv, out sqlite3_vtab ppVTab, out string pError);
public delegate int    smdxOpen(sqlite3_vtab pVTab, out sqlite3_vtab_cursor ppCursor);

public delegate int smdxDestroy( ref object pVTab );
public delegate int smdxDisconnect( ref object pVTab );
public delegate int smdxClose( ref sqlite3_vtab_cursor pCursor );

public delegate int    smdxBestIndex(sqlite3_vtab pVTab, ref sqlite3_index_info pIndex);
public delegate int smdxFilter( sqlite3_vtab_cursor pCursor, int idxNum, string idxStr, int argc, Mem[] argv );
public delegate int smdxNext( sqlite3_vtab_cursor pCursor );
public delegate int smdxEof( sqlite3_vtab_cursor pCursor );
public delegate int smdxColumn( sqlite3_vtab_cursor pCursor, sqlite3_context p2, int p3 );

public delegate int smdxUpdate( sqlite3_vtab pVTab, int p1, Mem[] p2, out long p3 );
public delegate int    smdxRowid( sqlite3_vtab_cursor pCursor, out long pRowid );
public delegate int smdxRename( sqlite3_vtab pVtab, string zNew );
public delegate int smdxFunction( sqlite3_vtab pVTab );
public delegate int smdxFunctionArg( sqlite3_vtab pVTab, int nArg );

public delegate int    smdxFindFunction( sqlite3_vtab pVtab, int nArg, string zName, ref dxFunc pxFunc, ref Object ppArg );
#endif

// VFS and file callbacks
public delegate int dxAccess( sqlite3_vfs vfs, string zName, int flags, out int pResOut );
public delegate int dxCheckReservedLock( sqlite3_file File_ID, ref int pRes );
public delegate int dxClose( sqlite3_file File_ID );
public delegate int dxCurrentTime( sqlite3_vfs vfs, ref double currenttime );
public delegate int dxCurrentTimeInt64( sqlite3_vfs pVfs, ref long pTime );
public delegate int dxDelete( sqlite3_vfs vfs, string zName, int syncDir );
public delegate int dxDeviceCharacteristics( sqlite3_file File_ID );
public delegate int dxDlClose( sqlite3_vfs vfs, IntPtr data );
public delegate int dxDlError( sqlite3_vfs vfs, int nByte, string zErrMsg );
public delegate IntPtr dxDlOpen( sqlite3_vfs vfs, string zFilename );
public delegate IntPtr dxDlSym( sqlite3_vfs vfs, IntPtr data, string zSymbol );
public delegate int dxFileControl( sqlite3_file File_ID, int op, ref long pArgs );
public delegate int dxFileSize( sqlite3_file File_ID, ref long size );
public delegate int dxFullPathname( sqlite3_vfs vfs, string zName, int nOut, StringBuilder zOut );
public delegate int dxGetLastError( sqlite3_vfs pVfs, int nBuf, ref string zBuf );
public delegate int dxGetSystemCall( sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr );
public delegate int dxLock( sqlite3_file File_ID, int locktype );
public delegate int dxNextSystemCall( sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr );
public delegate int dxOpen( sqlite3_vfs vfs, string zName, sqlite3_file db, int flags, out int pOutFlags );
public delegate int dxRandomness( sqlite3_vfs vfs, int nByte, byte[] buffer );
public delegate int dxRead( sqlite3_file File_ID, byte[] buffer, int amount, long offset );
public delegate int dxSectorSize( sqlite3_file File_ID );
public delegate int dxSetSystemCall( sqlite3_vfs pVfs, string zName, long sqlite3_syscall_ptr );
public delegate void dxShmBarrier( sqlite3_file File_ID );
public delegate int dxShmLock( sqlite3_file File_ID, int offset, int n, int flags );
public delegate int dxShmMap( sqlite3_file File_ID, int iPg, int pgsz, int pInt, out object pvolatile );
public delegate int dxShmUnmap( sqlite3_file File_ID, int deleteFlag );
public delegate int dxSleep( sqlite3_vfs vfs, int microseconds );
public delegate int dxSync( sqlite3_file File_ID, int flags );
public delegate int dxTruncate( sqlite3_file File_ID, long size );
public delegate int dxUnlock( sqlite3_file File_ID, int locktype );
public delegate int dxWrite( sqlite3_file File_ID, byte[] buffer, int amount, long offset );

// Statement, function and expression callbacks
public delegate string dxColname( Mem pVal );
public delegate object dxColumn( Vdbe pStmt, int i );
public delegate int dxColumn_I( Vdbe pStmt, int i );
public delegate int dxCompare( object pCompareArg, int size1, string Key1, int size2, string Key2 );
public delegate bool dxCompare4( string Key1, int size1, string Key2, int size2 );
public delegate void dxDel( ref string pDelArg );
public delegate void dxDelCollSeq( ref object pDelArg );
public delegate int dxExprTreeFunction( ref int pArg, Expr pExpr );
public delegate int dxExprTreeFunction_NC( NameContext pArg, ref Expr pExpr );
public delegate int dxExprTreeFunction_OBJ( object pArg, Expr pExpr );
public delegate void dxFDestroy( object pArg );
public delegate void dxFinal( sqlite3_context ctx );
public delegate void dxFreeAux( object pAuxArg );
public delegate void dxFreeSchema( Schema schema );
public delegate void dxFunc( sqlite3_context ctx, int intValue, Mem[] value );
public delegate int dxFuncBtree( Btree p );
public delegate int dxInit( sqlite3 db, ref string zMessage, sqlite3_api_routines sar );
public delegate void dxStep( sqlite3_context ctx, int intValue, Mem[] value );

// Memory allocation callbacks
public delegate void dxFree( ref byte[] pOld );
public delegate void dxFreeInt( ref int[] pOld );
public delegate void dxFreeMem( ref Mem pOld );
public delegate byte[] dxMalloc( int nSize );
public delegate int[] dxMallocInt( int nSize );
public delegate Mem dxMallocMem( Mem pMem );
public delegate int dxMemInit( object o );
public delegate void dxMemShutdown( object o );
public delegate byte[] dxRealloc( byte[] pOld, int nSize );
public delegate int dxRoundup( int nSize );

// Mutex callbacks
public delegate sqlite3_mutex dxMutexAlloc( int iNumber );
public delegate int dxMutexEnd();
public delegate void dxMutexEnter( sqlite3_mutex sm );
public delegate void dxMutexFree( sqlite3_mutex sm );
public delegate bool dxMutexHeld( sqlite3_mutex sm );
public delegate int dxMutexInit();
public delegate void dxMutexLeave( sqlite3_mutex sm );
public delegate bool dxMutexNotheld( sqlite3_mutex sm );
public delegate int dxMutexTry( sqlite3_mutex sm );

// Page cache callbacks
public delegate void dxDestroy( ref PgHdr pDestroyArg );
public delegate void dxIter( PgHdr p );
public delegate int dxStress( object obj, PgHdr pPhHdr );
public delegate void dxPC_Cachesize( PCache1 pCache, int nCachesize );
public delegate PCache1 dxPC_Create( int szPage, bool bPurgeable );
public delegate void dxPC_Destroy( ref PCache1 pCache );
public delegate PgHdr dxPC_Fetch( PCache1 pCache, uint key, int createFlag );
public delegate int dxPC_Init( object NotUsed );
public delegate int dxPC_Pagecount( PCache1 pCache );
public delegate void dxPC_Rekey( PCache1 pCache, PgHdr p2, uint oldKey, uint newKey );
public delegate void dxPC_Shutdown( object NotUsed );
public delegate void dxPC_Truncate( PCache1 pCache, uint iLimit );
public delegate void dxPC_Unpin( PCache1 pCache, PgHdr p2, bool discard );

public delegate void void_function();

  }
}
