<?xml version="1.0" encoding="utf-8"?>
<!-- A transaction of the accounts program (Transaction: Type, Reference, Date, OrderNumber,
     Customer, Lines/Line, totals) shown as an HTML page, with our product code. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/Transaction">
    <html><body>
      <h2><xsl:value-of select="@Type"/>&#160;<xsl:value-of select="Reference"/></h2>
      <p>Date: <xsl:value-of select="Date"/><br/>Order number: <xsl:value-of select="OrderNumber"/><br/>
        Customer: <xsl:value-of select="Customer/Name"/> (<xsl:value-of select="Customer/AccountRef"/>)</p>
      <table border="1">
        <tr><th>Product code</th><th>Description</th><th>Quantity</th><th>Unit price</th><th>Net</th><th>Tax code</th></tr>
        <xsl:for-each select="Lines/Line">
          <tr><td><xsl:value-of select="ProductCode"/></td><td><xsl:value-of select="Description"/></td><td><xsl:value-of select="Quantity"/></td>
            <td><xsl:value-of select="UnitPrice"/></td><td><xsl:value-of select="NetAmount"/></td><td><xsl:value-of select="TaxCode"/></td></tr>
        </xsl:for-each>
      </table>
      <p>Net: <xsl:value-of select="NetTotal"/><br/>VAT: <xsl:value-of select="TaxTotal"/><br/>Total: <xsl:value-of select="GrossTotal"/></p>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
